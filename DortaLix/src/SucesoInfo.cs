namespace DortaLix
{
    using System;
    using ZenteTo;
    using AoComponents.Model.Sucesos;

    /// <summary>
    /// Clase que almacena los datos del último suceso ejercido en una zona de suceso
    /// </summary>
    public class SucesoInfo: IComparable
    {
        #region Campos

        private Guid _IDZonaSuceso;
        private TipoSuceso _Tipo;
        private string _Nombre;
        private DateTime _Inicio;
        private bool _Finalizado;
        private bool _ErrorArchivo;
        private bool _ErrorMaxMensajes;
        private bool _ErrorPuertos;

        #endregion


        #region Propiedades

        /// <summary>
        /// Identificador de la zona de suceso.
        /// </summary>
        public Guid ID { get { return _IDZonaSuceso; } set { _IDZonaSuceso = value; } }
        /// <summary>
        /// Tipo de suceso ejercido (Mensaje o MultiMedia)
        /// </summary>
        public TipoSuceso Tipo { get { return _Tipo; } }
        /// <summary>
        /// Nombre de la zona de suceso
        /// </summary>
        public string Nombre { get { return _Nombre; } set { _Nombre = value; } }
        /// <summary>
        /// Timpo de inicio del suceso
        /// </summary>
        public DateTime Inicio { get { return _Inicio; } set { _Inicio = value; } }
        /// <summary>
        /// Indica si la zona de suceso ha finalizado
        /// </summary>
        public bool EstaFinalizado { get { return _Finalizado; } set { _Finalizado = value; } }
        /// <summary>
        /// Indica si ha habido un error de archivo
        /// </summary>
        public bool ErrorArchivo { get { return _ErrorArchivo; } set { _ErrorArchivo = value; } }
        /// <summary>
        /// Indica si se ha superado el número máximo de mensajes
        /// </summary>
        public bool ErrorMaxMensajes { get { return _ErrorMaxMensajes; } set { _ErrorMaxMensajes = value; } }
        /// <summary>
        /// Indica si ha habido un error de puertos
        /// </summary>
        public bool ErrorPuertos { get { return _ErrorPuertos; } set { _ErrorPuertos = value; } }
        /// <summary>
        /// Indica si ha fallado el suceso
        /// </summary>
        public bool HayError { get { return _ErrorArchivo || _ErrorMaxMensajes || _ErrorPuertos; } }

        #endregion


        /// <summary>
        /// Records with the same ID are ordered earlier Inicio first. For different IDs the
        /// result follows the order of the IDs.
        /// </summary>
        public virtual int CompareTo(Object otro)
        {
            // A null argument also fails this test and throws InvalidCastException.
            if(!(otro is SucesoInfo))
                throw new InvalidCastException("El objeto para comparar no es de tipo SucesoInfo");

            var sucesoOtro = otro as SucesoInfo;
            if (sucesoOtro.ID != this.ID)
            {
                return this.ID.CompareTo(sucesoOtro.ID);
            }
            else
            {
                // If this record starts at 10:00 and the other at 10:05, the result is -1, so this
                // record sorts first.
                if(sucesoOtro.Inicio > this.Inicio)
                    return -1;
                if(sucesoOtro.Inicio < this.Inicio)
                    return 1;

                return 0;
            }
        }
    }
}
