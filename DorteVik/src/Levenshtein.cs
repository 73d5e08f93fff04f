using System;

namespace DorteVik
{
    internal static class Levenshtein
    {
        /// <summary>
        /// The fewest edits (insert, delete or replace one character, ignoring case) that turn
        /// patron into some stretch of texto; tramo receives that stretch. For example "csa" in
        /// "mi casa" costs 1, with tramo "casa". A null texto costs the whole patron and leaves
        /// tramo null.
        /// </summary>
        public static int LevenshteinSubminimal(string patron, string texto, ref string tramo)
        {
            if (texto == null)
                return patron.Length;

            int m = patron.Length, n = texto.Length;
            // coste[j] and inicio[j] hold, for the current row, the cost of matching the pattern
            // read so far ending at texto[j] and where that stretch starts. Row 0 costs nothing
            // anywhere, since the stretch may start at any point.
            var coste = new int[n + 1];
            var inicio = new int[n + 1];
            for (int j = 0; j <= n; j++)
                inicio[j] = j;

            for (int i = 1; i <= m; i++)
            {
                int costeDiagonal = coste[0], inicioDiagonal = inicio[0];
                coste[0] = i;
                inicio[0] = 0;
                for (int j = 1; j <= n; j++)
                {
                    int costeArriba = coste[j], inicioArriba = inicio[j];
                    bool igual = char.ToLowerInvariant(patron[i - 1]) == char.ToLowerInvariant(texto[j - 1]);

                    int mejor = costeDiagonal + (igual ? 0 : 1), mejorInicio = inicioDiagonal;
                    if (costeArriba + 1 < mejor) { mejor = costeArriba + 1; mejorInicio = inicioArriba; }
                    if (coste[j - 1] + 1 < mejor) { mejor = coste[j - 1] + 1; mejorInicio = inicio[j - 1]; }

                    coste[j] = mejor;
                    inicio[j] = mejorInicio;
                    costeDiagonal = costeArriba;
                    inicioDiagonal = inicioArriba;
                }
            }

            int fin = 0;
            for (int j = 1; j <= n; j++)
                if (coste[j] < coste[fin]) fin = j;

            tramo = texto.Substring(inicio[fin], fin - inicio[fin]);
            return coste[fin];
        }
    }
}
