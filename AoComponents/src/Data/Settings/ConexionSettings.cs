/*
 * Holds the multicast group, base communications port, two alternative port-range strings and TTL
 * for a connection, starting from the library defaults. The constructor and the
 * pre-deserialization hook both call ResetPorDefecto, so an instance begins at the defaults and a
 * stream overwrites only the values it carries. IsEmpty reports whether all five values still
 * match those defaults, while CompareTo only tells equal from different.
 */
using System;
using Evbeto.AIP.Implementations;
using System.Runtime.Serialization;

namespace AoComponents.Data.Settings;
[System.Serializable()]
public class ConexionSettings : IComparable
{
    public bool IsEmpty
    {
        get => GrupoMulticast == DeviceConnection.DefaultMulticastGroup
            && PuertoComunicaciones == DeviceConnection.DefaultBaseComunicationsPort
            && PuertosAlternativosComunicaciones == ServerConnectionConfiguration.DefaultAltComunicationsPortsRange
            && PuertosAlternativosCanales == ServerConnectionConfiguration.DefaultAltStreamsPortRange
            && TTL == DeviceConnection.DefaultTTL;
    }

    public string GrupoMulticast;
    public ushort PuertoComunicaciones;
    public string PuertosAlternativosComunicaciones;
    public string PuertosAlternativosCanales;
    public short TTL;

    public ConexionSettings()
    {
        ResetPorDefecto();
    }

    /// <summary>
    /// Returns 1 when the group, port or either range string differs and 0 otherwise, never a
    /// negative value, so it cannot order instances; TTL is not compared. A subclass instance
    /// throws because the type check is exact, and a null argument throws from GetType.
    /// </summary>
    public int CompareTo(object otro)
    {
        if (otro.GetType() != typeof(ConexionSettings))
            throw new Exception("El objeto a comparar no es de tipo ConexionSettings");

        var x = (ConexionSettings)otro;
        if (ComprobarParametrosDistintos(x))
            return 1;
        else
            return 0;
    }
    private bool ComprobarParametrosDistintos(ConexionSettings otro)
    {
        if (GrupoMulticast != otro.GrupoMulticast)
            return true;
        if (PuertoComunicaciones != otro.PuertoComunicaciones)
            return true;
        if (PuertosAlternativosComunicaciones != otro.PuertosAlternativosComunicaciones)
            return true;
        if (PuertosAlternativosCanales != otro.PuertosAlternativosCanales)
            return true;
        return false;
    }
    private void ResetPorDefecto()
    {
        GrupoMulticast = DeviceConnection.DefaultMulticastGroup;
        PuertosAlternativosCanales = ServerConnectionConfiguration.DefaultAltStreamsPortRange;
        PuertosAlternativosComunicaciones = ServerConnectionConfiguration.DefaultAltComunicationsPortsRange;
        PuertoComunicaciones = DeviceConnection.DefaultBaseComunicationsPort;
        TTL = (short)DeviceConnection.DefaultTTL;
    }

    [OnDeserializing()]
    private void OnDeserializing(StreamingContext ctx)
    {
        ResetPorDefecto();
    }
}
