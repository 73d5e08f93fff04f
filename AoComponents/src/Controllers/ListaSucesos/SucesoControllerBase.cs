/*
 * Shared base for list items. It holds identity, display fields, a notifying Estado, and start and
 * end times. Subclasses set Nombre, Tipo and usually SucesoId, and when the underlying item ends
 * they call ActualizarUltimoCambio and set Estado. Cancelar checks the state and authorization,
 * then hands the actual stop to AplicarCancelacion.
 */
using AoComponents.Model.Sucesos;
using AoComponents.Services.Auth;
using ZenteTo;
using TelveRel;
using System;
using TelveRel.Localization;

namespace AoComponents.Controllers.ListaSucesos
{
    public abstract class SucesoControllerBase : ObservableObject, ISucesoRedController
    {
        /// <summary>
        /// A random id by default; local subclasses overwrite it with their item's ID, and
        /// CompareTo orders items by it.
        /// </summary>
        public Guid SucesoId { get; protected set; } = Guid.NewGuid();
        public readonly IAuthService AuthService;

        protected SucesoControllerBase(IAuthService authService)
        {
            AuthService = authService;
            // Fuente defaults to a localized resource string; the gate subclass overwrites it with
            // the gate name.
            Fuente = IocContainer.Current.Resolve<IStringResources>().GetString("listacanalesfrm._opfiltrolocales.text");
        }

        /// <summary>
        /// With no auth service, Cancelar skips the elevation step.
        /// </summary>
        protected SucesoControllerBase() : this(null) { }

        public string Fuente
        {
            get;
            protected set;
        }

        public EstadoSuceso Estado
        {
            get
            {
                return _estado;
            }
            protected set
            {
                // Raises "Estado", which the list controller uses to refilter and to detach.
                SetValue(ref _estado, value, "Estado");
            }
        }

        public DateTime Inicio
        {
            get
            {
                return _inicio;
            }
            set
            {
                SetValue(ref _inicio, value, "Inicio");
            }
        }

        public DateTime Fin
        {
            get
            {
                return _fin;
            }
            set
            {
                SetValue(ref _fin, value, "Fin");
            }
        }

        public string Nombre
        {
            get;
            protected set;
        }

        public TipoSuceso Tipo
        {
            get;
            protected set;
        }

        /// <summary>
        /// Cancelar does not change Estado itself; the subclass only asks the source to stop, and
        /// the state changes when that source reports the end.
        /// </summary>
        public void Cancelar()
        {
            // Items that are no longer Activo cannot be cancelled.
            if (Estado != EstadoSuceso.Activo)
            {
                return;
            }

            // En caso de que esté disponible el servicio de autenticación, pediremos
            // autorización para cancelar
            if (AuthService != null)
            {
                if (!AuthService.Elevate())
                {
                    return;
                }
            }

            AplicarCancelacion();
        }

        protected abstract void AplicarCancelacion();

        public int CompareTo(ISucesoRedController other)
        {
            return this.SucesoId.CompareTo(other.SucesoId);
        }

        /// <summary>
        /// Fin records when the item last changed state, set to the current time.
        /// </summary>
        protected void ActualizarUltimoCambio()
        {
            Fin = DateTime.Now;
        }

        private EstadoSuceso _estado;
        private DateTime _inicio = DateTime.Now;
        /// <summary>
        /// Fin stays at MaxValue until the item ends; Inicio is the creation time.
        /// </summary>
        private DateTime _fin = DateTime.MaxValue;
    }
}
