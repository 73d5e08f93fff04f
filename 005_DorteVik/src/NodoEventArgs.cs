namespace DorteVik
{
    /// <summary>
    /// Handler signature for events carrying AoNodoEventArgs and their sender.
    /// </summary>
    public delegate void AoNodoEventHandler(object sender, AoNodoEventArgs e);
}
