using System;
using System.Linq;

namespace AoComponents.Model
{
    /// <summary>
    /// When a schedule is due: its weekdays and date range, and its start time to the second.
    /// </summary>
    public static class FiltroProgramaciones
    {
        public static bool EstaEnFecha(DateTime fecha, ProgramacionAcciones programacion)
        {
            if (!programacion.DiasSemana.Contains(fecha.DayOfWeek))
                return false;

            return !programacion.HayFechasLimite
                || (fecha.Date >= programacion.FechaInicio.Date && fecha.Date <= programacion.FechaFin.Date);
        }

        public static bool EstaEnHora(TimeSpan hora, ProgramacionAcciones programacion)
        {
            return (long)hora.TotalSeconds == (long)programacion.Inicio.TotalSeconds;
        }
    }
}
