/*
 * Event data carrying two integers, a field and a value, set once in the constructor and exposed
 * read-only.
 */
using System;

namespace DorteVik
{
    public class FieldChangedEventArgs : EventArgs
    {
        private int _field;
        private int _value;

        public int Field => _field;
        public int Value => _value;

        public FieldChangedEventArgs(int field, int value)
        {
            _field = field;
            _value = value;
        }
    }
}
