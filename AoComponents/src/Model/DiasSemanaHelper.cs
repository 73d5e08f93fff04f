/*
 * Converts a stored weekday string back into DiasSemana values, one value per character, through
 * the DiasCharCodes table.
 */
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Model
{
    /// <summary>
    /// The weekdays as stored: one letter per day.
    /// </summary>
    public static class DiasSemanaHelper
    {
        public static DiasSemana[] FromStorableString(string dias)
        {
            // Letters are matched without regard to case and kept in the string's order. A letter
            // outside the table makes Single throw, and a repeated letter gives that day twice.
            // Example: "LxD" gives Lunes, Miercoles, Domingo.
            var charcodeLookup = DiasCharCodes.ToLookup((KeyValuePair<DiasSemana,char> dic) => dic.Value, (KeyValuePair<DiasSemana, char> dic) => dic.Key);

            return (from c in dias.ToCharArray()
                   select(char.ToLowerInvariant(c))
                   into c
                   select charcodeLookup[c].Single()).ToArray();
        }

        internal static readonly Dictionary<DiasSemana, char> DiasCharCodes = new Dictionary<DiasSemana, char>
        {
            { DiasSemana.Lunes, 'l' },
            { DiasSemana.Martes, 'm' },
            { DiasSemana.Miercoles, 'x' },
            { DiasSemana.Jueves, 'j' },
            { DiasSemana.Viernes, 'v' },
            { DiasSemana.Sabado, 's' },
            { DiasSemana.Domingo, 'd' }
        };
    }
}
