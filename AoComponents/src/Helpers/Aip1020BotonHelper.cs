/*
 * Sorts Aip1020Button values into zone buttons and operation buttons, and turns either kind into
 * one flat zero-based index. Zones take 0 to 8 and operations follow from 9. The index is read
 * from the last character of the enum member's name, so each name must end in a single digit.
 */
using AoComponents.UI;
using System;
using System.Linq;

namespace AoComponents.Helpers
{
    public abstract class Aip1020BotonHelper
    {
        private static Aip1020Button[] BotonesZonas = new Aip1020Button[] { Aip1020Button.Zone1, Aip1020Button.Zone2, Aip1020Button.Zone3, Aip1020Button.Zone4, Aip1020Button.Zone5, Aip1020Button.Zone6, Aip1020Button.Zone7, Aip1020Button.Zone8, Aip1020Button.Zone9 };
        private static Aip1020Button[] BotonesOperacion = new Aip1020Button[] { Aip1020Button.Operation1, Aip1020Button.Operation2, Aip1020Button.Operation3, Aip1020Button.Operation4 };

        public static bool EsBotonZona(Aip1020Button boton) => BotonesZonas.Contains(boton);

        public static bool EsBotonOperacion(Aip1020Button boton) => BotonesOperacion.Contains(boton);

        /// <summary>
        /// Zone1 gives 0 and Zone9 gives 8. A button that is not a zone throws before its name is
        /// read.
        /// </summary>
        public static int GetIndiceBotonZona(Aip1020Button boton)
        {
            if (!EsBotonZona(boton))
                throw new InvalidOperationException("El boton no es de tipo zona");

            string name = Enum.GetName(typeof(Aip1020Button), boton);
            return (int)Char.GetNumericValue(name[name.Length - 1]) - 1;
        }

        public static int GetIndiceBotonOperacion(Aip1020Button boton)
        {
            if (!EsBotonOperacion(boton))
                throw new InvalidOperationException("El boton no es de tipo operacion");

            string name = Enum.GetName(typeof(Aip1020Button), boton);
            // Adding 9 places operations after the nine zones: Operation1 gives 9 and Operation4
            // gives 12.
            return (int)Char.GetNumericValue(name[name.Length - 1]) + 9 - 1;
        }
    }
}
