using System;
using System.Globalization;

namespace AoComponents.Data.Settings;

/// <summary>
/// A range of ports, "min-max".
/// </summary>
[Serializable]
public class PortRange : IComparable<PortRange>
{
    public PortRange(ushort port) : this(port, port)
    {
    }

    public PortRange(ushort min, ushort max)
    {
        Min = min;
        Max = max;
    }

    public ushort Min { get; }
    public ushort Max { get; }

    public bool IsEmpty => Min == 0 && Max == 0;

    public bool Collides(PortRange otro) => Min <= otro.Max && otro.Min <= Max;

    public bool Contains(PortRange otro) => Min <= otro.Min && otro.Max <= Max;

    /// <summary>
    /// By first port, then the wider range first, so that a range comes before those it contains.
    /// </summary>
    public int CompareTo(PortRange otro)
    {
        int porMin = Min.CompareTo(otro.Min);
        return porMin != 0 ? porMin : otro.Max.CompareTo(Max);
    }

    public static PortRange Parse(string cadena) => Parse(cadena, false);

    /// <summary>
    /// "a-b" or "a". With ajustarMaxMin a reversed range is turned round; without it, it is a
    /// FormatException.
    /// </summary>
    public static PortRange Parse(string cadena, bool ajustarMaxMin)
    {
        string[] partes = cadena.Split('-');
        if (partes.Length > 2)
            throw new FormatException("Rango de puertos no válido: " + cadena);

        ushort min = ushort.Parse(partes[0].Trim(), CultureInfo.InvariantCulture);
        ushort max = partes.Length == 2 ? ushort.Parse(partes[1].Trim(), CultureInfo.InvariantCulture) : min;
        if (min > max)
        {
            if (!ajustarMaxMin)
                throw new FormatException("Rango de puertos no válido: " + cadena);
            (min, max) = (max, min);
        }
        return new PortRange(min, max);
    }

    public override string ToString() => Min + "-" + Max;
}
