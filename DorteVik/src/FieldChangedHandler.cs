/*
 * Handler signature for events that pass a FieldChangedEventArgs with the sender.
 */
namespace DorteVik
{
    public delegate void FieldChangedHandler(object sender, FieldChangedEventArgs e);
}
