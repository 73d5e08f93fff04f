/*
 * Describes an event with a start and an end, giving it a name and listing the devices involved.
 * The device list is a public field that callers fill after construction, and
 * DispositivosPorEstado reads it filtered by state. Fin is not checked against Inicio.
 */
using System;
using System.Collections.Generic;

namespace AoComponents.Logging
{
    public class SucesoFinito : SucesoAbstract
    {
        protected DateTime _fin;
        protected TipoSucesoFinito _tipo;
        protected string _nombre;
        /// <summary>
        /// Never null after either constructor; it starts empty.
        /// </summary>
        public List<DispositivoSuceso> Dispositivos;
        protected bool _cancelado;

        public SucesoFinito(Guid uid, string nombre, TipoSucesoFinito tipo, DateTime inicio, DateTime fin)
            : base(uid, inicio)
        {
            _fin = fin;
            _tipo = tipo;
            _nombre = nombre;
            Dispositivos = new List<DispositivoSuceso>();
        }

        /// <summary>
        /// Only this overload sets _cancelado; the other leaves it false.
        /// </summary>
        public SucesoFinito(Guid uid, string nombre, TipoSucesoFinito tipo, DateTime inicio, DateTime fin, bool cancelado)
            : this(uid, nombre, tipo, inicio, fin)
        {
            _cancelado = cancelado;
        }

        /// <summary>
        /// FindAll builds a new list in the original order, so changes to the result leave
        /// Dispositivos untouched. Entries in states A, B and A, queried with A, give a two-item
        /// list holding the first and the third; with no match the list is empty.
        /// </summary>
        public IList<DispositivoSuceso> DispositivosPorEstado(EstadoDispositivo estado)
        {
            return Dispositivos.FindAll(delegate(DispositivoSuceso d) { return estado == d.Estado; });
        }

        public DateTime Fin
        {
            get
            {
                return _fin;
            }
        }

        public TipoSucesoFinito Tipo
        {
            get
            {
                return _tipo;
            }
        }

        public string Nombre
        {
            get
            {
                return _nombre;
            }
        }

        public bool Cancelado
        {
            get
            {
                return _cancelado;
            }
        }
    }
}
