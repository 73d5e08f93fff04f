/*
 * Signature for handlers of data validation events carrying ValidateDataEventArgs.
 */
namespace AoComponents.Data
{
    public delegate void ValidateDataEventHandler(object sender, ValidateDataEventArgs e);
}
