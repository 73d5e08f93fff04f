/*
 * Pairs a value of any type with a display name; both come from the constructor and can be
 * replaced later through the properties.
 */
using System;

namespace DortaLix
{
    public class EnumDescriptor<T>
    {
        private T _valor;
        private String _nombre;
        public T Valor { get { return _valor; } set { _valor = value; } }

        public String Nombre { get { return _nombre; } set { _nombre = value; } }

        public EnumDescriptor( T valor, String nombre )
        {
            _valor = valor;
            _nombre = nombre;
        }
    }
}
