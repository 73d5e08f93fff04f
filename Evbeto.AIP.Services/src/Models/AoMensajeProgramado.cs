/*
 * Describes a scheduled message: on which weekdays, within which optional date range, at what time
 * of day it starts and, when Repeticion is non-zero, how often it repeats until FinPeriodo's time.
 * Times of day are normalised onto DateTime.MinValue's date so they compare regardless of the day.
 * By default it runs every day, with no date limit, no repetition, and a period end at the last
 * millisecond of the day.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evbeto.AIP.Services.Models
{
    public class AoMensajeProgramado : AoMensaje
    {
        /// <summary>
        /// Defaults to all seven days; SetDias replaces the contents.
        /// </summary>
        public List<DayOfWeek> DiasSemana;
        /// <summary>
        /// Only its time of day is used, by EsHoraFinPeriodo and CrearItemsParaDia.
        /// </summary>
        public DateTime FinPeriodo;
        /// <summary>
        /// When false, FechaInicio and FechaFin are ignored and every date qualifies.
        /// </summary>
        public bool LimitadoPorFechas;
        public TimeSpan Repeticion;
        public string AudioCierre;
        public string AudioPrevio;

        public bool EsCiclo
        {
            get
            {
                // A zero repetition means a one-shot message; any non-zero period makes it a
                // cycle.
                return Repeticion != TimeSpan.Zero;
            }
        } 
        public DateTime FechaFin
        {
            get { return _fechaFin; }
            // The time part is dropped so range checks compare whole days.
            set { _fechaFin = value.Date; }
        }
        public DateTime FechaInicio
        {
            get { return _fechaInicio; }
            set { _fechaInicio = value.Date; }
        }
        public DateTime Inicio
        {
            get { return _inicio; }
            // Only hours, minutes and seconds are kept; the original date and the milliseconds are
            // lost.
            set { _inicio = AoMensajeProgramado.NormalizarHora(value); }
        }

        public TimeSpan? DuracionLimite { get; set; }

        private DateTime _fechaFin;
        private DateTime _fechaInicio;
        private DateTime _inicio;
        
        /// <summary>
        /// Moves a time of day onto DateTime.MinValue, so 14:05:30.250 on any day becomes 14:05:30
        /// on that fixed date.
        /// </summary>
        public static DateTime NormalizarHora(DateTime dt)
        {
            var na = DateTime.MinValue;
            var nd = na.AddHours(dt.Hour);
            nd = nd.AddMinutes(dt.Minute);
            na = nd.AddSeconds(dt.Second);

            return na;
        }

        public int CompararHoras(DateTime hora)
        {
            var span2 = new TimeSpan(hora.Hour, hora.Minute, hora.Second);
            var span1 = new TimeSpan(this.Inicio.Hour, this.Inicio.Minute, this.Inicio.Second);

            // The result is in seconds, positive when hora is later in the day than Inicio. With
            // Inicio at 08:00:00, hora 08:01:30 gives 90 and 07:59:00 gives -60.
            return (int)(span2.TotalSeconds - span1.TotalSeconds);
        }

        public bool DentroDeFechas(DateTime fecha)
        {
            var r = false;
            var dt = fecha.Date;

            if (this.LimitadoPorFechas)
            {
                // Both ends are inclusive, and both sides hold dates only.
                r = dt >= this.FechaInicio && dt <= this.FechaFin;
            }
            else
            {
                r = true;
            }

            return r;
        }

        public bool EsDiaSemanaValido(DateTime dt)
        {
            return DiasSemana.Contains(dt.DayOfWeek);
            
        }

        public bool EsHoraFinPeriodo(DateTime hora)
        {
            if (this.EsCiclo)
            {
                var hfp = NormalizarHora(this.FinPeriodo);
                var h = NormalizarHora(hora);

                // Both sides are reduced to a time of day, so this is true once hora reaches
                // FinPeriodo's time on any date. Messages that are not cycles never reach it.
                return h >= hfp;
            }

            return false;
        }

        public void SetDias(string str)
        {
            // Letters are matched anywhere in the lower-cased string (l, m, x, j, v, s, d for
            // Monday to Sunday), so "LMX" gives Monday, Tuesday and Wednesday, and each day is
            // added at most once.
            var sl = str.ToLower();
            
            // Existing days are dropped first, so a string with none of the letters leaves the
            // list empty and EsDiaSemanaValido then rejects every date.
            this.DiasSemana.Clear();

            if (sl.Contains("l"))
            {
                this.DiasSemana.Add(DayOfWeek.Monday);
            }

            if (sl.Contains("m"))
            {
                this.DiasSemana.Add(DayOfWeek.Tuesday);
            }

            if (sl.Contains("x"))
            {
                this.DiasSemana.Add(DayOfWeek.Wednesday);
            }

            if (sl.Contains("j"))
            {
                this.DiasSemana.Add(DayOfWeek.Thursday);
            }

            if (sl.Contains("v"))
            {
                this.DiasSemana.Add(DayOfWeek.Friday);
            }

            if (sl.Contains("s"))
            {
                this.DiasSemana.Add(DayOfWeek.Saturday);
            }

            if (sl.Contains("d"))
            {
                this.DiasSemana.Add(DayOfWeek.Sunday);
            }
        }

        public AoMensajeProgramado()
            : base()
        {
            this.DiasSemana = Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().ToList();
            // One millisecond before the next day: 23:59:59.999, the latest time of day.
            this.FinPeriodo = DateTime.MinValue.AddDays(1).AddMilliseconds(-1);
            this.Repeticion = new TimeSpan();
            // This range is unbounded and is only consulted when LimitadoPorFechas is set.
            this._fechaFin = DateTime.MaxValue;
            this._fechaInicio = DateTime.MinValue;
            this._inicio = DateTime.MinValue;
        }      
    }
}
