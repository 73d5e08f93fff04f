using System;
using System.Windows.Forms;

namespace Extended
{
    /// <summary>
    /// Picker of a time of day (hours, minutes and seconds) with spin buttons. Value is the time;
    /// GetDateTime and SetDateTime work with the whole date and time behind it.
    /// </summary>
    public class TimePickerEx : DateTimePicker
    {
        public TimePickerEx()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "HH:mm:ss";
            ShowUpDown = true;
            base.Value = DateTime.Today;
        }

        public new TimeSpan Value
        {
            get { return base.Value.TimeOfDay; }
            set { base.Value = base.Value.Date + value; }
        }

        public int Hora
        {
            get { return base.Value.Hour; }
            set { Value = new TimeSpan(value, Minuto, Segundo); }
        }

        public int Minuto
        {
            get { return base.Value.Minute; }
            set { Value = new TimeSpan(Hora, value, Segundo); }
        }

        public int Segundo
        {
            get { return base.Value.Second; }
            set { Value = new TimeSpan(Hora, Minuto, value); }
        }

        public DateTime GetDateTime()
        {
            return base.Value;
        }

        /// <summary>
        /// A date the picker can't hold (such as DateTime.MinValue plus a time) keeps only its time.
        /// </summary>
        public void SetDateTime(DateTime valor)
        {
            base.Value = valor < MinDate ? base.Value.Date + valor.TimeOfDay : valor;
        }
    }
}
