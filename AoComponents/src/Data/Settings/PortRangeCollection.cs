/*
 * Keeps a list of port ranges in reduced form: each Add or AddRange here re-sorts the list, drops
 * an empty range that sorts first, and discards any range contained in an earlier one. Strings are
 * split on commas and each piece goes through PortRange.Parse. These methods hide rather than
 * override the List members, so calls made through a List<PortRange> reference skip the reduction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Data.Settings;
public class PortRangeCollection : List<PortRange>
{
    /// <summary>
    /// Both read the first element of the sorted list and yield 0 when the list is empty.
    /// </summary>
    public ushort FirstPort => (Count == 0) ? (ushort)0 : this[0].Min;
    public ushort LastPort => (Count == 0) ? (ushort)0 : this[0].Max;

    public new void Add(PortRange item)
    {
        base.Add(item);
        OnItemsCambio();
    }
    public void Add(string cadena) => Add(PortRange.Parse(cadena));
    public void AddRange(PortRange[] puertos)
    {
        base.AddRange(puertos);
        OnItemsCambio();
    }
    /// <summary>
    /// Every piece is parsed before any is added, so a Parse failure leaves the list unchanged; an
    /// empty piece between two commas is skipped.
    /// </summary>
    public new void AddRange(string cadena)
    {
        List<PortRange> prs = new();
        foreach (var item in cadena.Trim().Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
        {
            prs.Add(PortRange.Parse(item));
        }
        base.AddRange(prs);
        OnItemsCambio();
    }

    public bool CheckCollisions(PortRange pr)
    {
        foreach (var item in this)
        {
            if (item.Collides(pr))
                return true;
        }
        return false;
    }
    public bool CheckCollisions(PortRangeCollection otra)
    {
        foreach (var item in otra)
        {
            if (CheckCollisions(item))
                return true;
        }
        return false;
    }

    private int ComparadorRangos(PortRange pr1, PortRange pr2) => pr1.CompareTo(pr2);

    public static PortRangeCollection FromString(string cadena) => FromString(cadena, false);
    /// <summary>
    /// Unlike AddRange(string), the input is not trimmed and each piece is added separately, so the
    /// reduction runs once per piece.
    /// </summary>
    public static PortRangeCollection FromString(string cadena, bool ajustarMaxMin)
    {
        PortRangeCollection prc = new();
        foreach (string item in cadena.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            prc.Add(PortRange.Parse(item, ajustarMaxMin));
        return prc;
    }

    private void OnItemsCambio()
    {
        ReducirLista();
    }
    private void ReducirLista()
    {
        List<PortRange> toRemove = new();
        if (Count == 0)
            return;
        Sort(ComparadorRangos);
        if (this[0].IsEmpty)
        {
            RemoveAt(0);
        }
        // Walking from the end, a range is marked when any earlier range contains it; removal
        // waits until the scan ends so the indexes stay valid during the comparisons.
        for (int i = Count - 1; i >= 0; i--)
        {
            var r1 = this[i];
            for (int j = i - 1; j >= 0; j--)
            {
                if (this[j].Contains(r1))
                {
                    toRemove.Add(r1);
                    break;
                }
            }
        }
        foreach (var item in toRemove)
        {
            Remove(item);
        }
    }

    public override string ToString()
    {
        List<string> rangos = new();
        foreach (var r in this)
        {
            rangos.Add(r.ToString());
        }
        return String.Join(", ", rangos);
    }
}
