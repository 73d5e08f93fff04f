/*
 * Holds one planned playback of a scheduled message at a time of day. CrearItemsParaDia turns a
 * message into such items for a day, and EsHoraReproduccion checks whether a clock time falls in
 * an item's slot.
 */
using System;
using System.Collections.Generic;
using Evbeto.AIP.Services.Models;

namespace Evbeto.AIP.Services
{
    public class ColaMensajesItem
    {
        public Guid ID = Guid.NewGuid();
        public EstadoMensaje Estado;

        public readonly AoMensajeProgramado Mensaje;
        public readonly TimeSpan HoraReproduccion;

        public ColaMensajesItem(AoMensajeProgramado mensaje, TimeSpan horaReproduccion)
        {
            this.Mensaje = mensaje;
            this.HoraReproduccion = horaReproduccion;
        }

        public static IEnumerable<ColaMensajesItem> CrearItemsParaDia(AoMensajeProgramado mensaje)
        {
            TimeSpan hora = mensaje.Inicio.TimeOfDay;
            // For a cycle, times are generated up to, but not including, FinPeriodo's time. For
            // example, a start of 08:00, a repetition of 30 min and an end of 09:10 give 08:00,
            // 08:30 and 09:00.
            TimeSpan horaTope = mensaje.EsCiclo ? mensaje.FinPeriodo.TimeOfDay : TimeSpan.Zero;

            // The loop runs at least once, so a message that is not a cycle yields exactly one
            // item at its start time.
            do
            {
                yield return new ColaMensajesItem(mensaje, hora);
                hora += mensaje.Repeticion;
            }
            while (mensaje.EsCiclo && hora < horaTope);

            yield break;
        }

        public bool EsHoraReproduccion(TimeSpan dayTime)
        {
            double d = dayTime.TotalSeconds - this.HoraReproduccion.TotalSeconds;

            // The check is true only within the first whole second of the slot. With a slot at
            // 10:00:00, 10:00:00.7 gives d=0.7 and is true, while 10:00:01 or any earlier time is
            // false.
            return ((d >= 0) && (Math.Truncate(d) == 0));
        }
    }
}
