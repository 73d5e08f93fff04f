using System.Windows.Forms;
using AoComponents.Services.Auth;

namespace AoComponents.UI.Legacy
{
    /// <summary>
    /// Permite mostrar un formulario según los accesos que tenga el usuario
    /// </summary>
    public class SecureForm  : Form
    {
        #region Propiedades Publicas
        /// <summary>
        /// Bandera que valida si el modo de trabajo del formulario es estricto
        /// </summary>
        public bool EsModoEstricto { get; protected set; }

        /// <summary>
        /// Bandera que valida si el usuario en turno requiere acceso para mostrar este formulario
        /// </summary>
        public bool RequiereAccesoParaMostrar { get; protected set; }

        /// <summary>
        /// Va a retornar en el dialogresult cuando el acceso es fallido
        /// </summary>
        public DialogResult DialogResultWhenAccessFailed;

        public uint FlagsAllowed;

        /// <summary>
        /// Triger que valida si se manda a mostrar el mensaje de error cuando fallo la autentificacion
        /// </summary>
        public bool MensajeErrorCuandoFalle;
        #endregion

        #region Constructores
        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public SecureForm()
        {
            // Init runs first in both constructors so that the defaults are Abort, strict mode and
            // error message on. Subclasses can override them afterwards.
            Init();
            this.RequiereAccesoParaMostrar = true;
        }

        /// <summary>
        /// Constructor que indica si se requiere acceso para mostrar
        /// </summary>
        public SecureForm(bool accesoRequeridoParaMostrar)
        {
            Init();
            this.RequiereAccesoParaMostrar = accesoRequeridoParaMostrar;
        }

        private void Init()
        {
            DialogResultWhenAccessFailed = DialogResult.Abort;
            this.EsModoEstricto = true;
            this.MensajeErrorCuandoFalle = true;
        }
        #endregion Constructores


        /// <summary>
        /// The service is resolved on every access rather than cached, so each access check uses
        /// whatever the locator currently holds.
        /// </summary>
        IAuthService Auth => ServiceLocator.Instancia().Resolve<IAuthService>();
        TelveRel.Localization.IStringResources Resources => ServiceLocator.Instancia().Resolve<TelveRel.Localization.IStringResources>();


        #region Funciones
        /// <summary>
        /// Permite cargar la secureform
        /// </summary>
        public new void Show()
        {
            MostrarNoModal();
        }

        public new void Show(IWin32Window owner)
        {
            MostrarNoModal(owner);
        }

        /// <summary>
        /// Muestra la secureform como dialogo
        /// </summary>
        /// <returns>Regresa el estado del dialogo </returns>
        public new DialogResult ShowDialog()
        {
            return MostrarModal();
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            return MostrarModal(owner);
        }


        /// <summary>
        /// Valida el acceso requerido para la vista
        /// </summary>
        /// <returns></returns>
        protected bool PruebaAcceso()
        {
            return Auth.ElevateSilently();
        }


        private bool EsPermitido(uint flag)
        {
                // A super user passes every flag. Otherwise the check passes when any single bit
                // of the flag is among FlagsAllowed.
                return Auth.Super || (flag & this.FlagsAllowed) != 0;
        }


        private DialogResult MostrarModal(IWin32Window owner = null)
        {
            // Modal failure never throws. It returns DialogResultWhenAccessFailed, which defaults
            // to Abort, after an optional message.
            if (RequiereAccesoParaMostrar == false || PruebaAcceso() )
            {
                return owner == null ? base.ShowDialog() : base.ShowDialog(owner);
            }
            else
            {
                OnAccesoFallado();
                return DialogResultWhenAccessFailed;
            }
        }

        private void MostrarNoModal(IWin32Window owner = null)
        {
            if (RequiereAccesoParaMostrar == false || PruebaAcceso())
            {
                if (owner != null)
                    base.Show(owner);
                else
                    base.Show();
            }
            else if(this.EsModoEstricto == true)
            {
                DialogResult = DialogResultWhenAccessFailed;

                throw new SecureAccessException();
            }
            else
            {
                // In non-strict mode the form is shown even though access failed, and any owner
                // passed in is ignored.
                base.Show();
            }
        }
        #endregion Funciones

        #region Eventos

        private void OnAccesoFallado()
        {
            if (MensajeErrorCuandoFalle == true)
            {
                MessageBox.Show(Resources.GetString("secureForm.MessageBox.ErrorAcceso.text"), Resources.GetString("secureForm.MessageBox.ErrorAcceso.title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.DialogResult = DialogResultWhenAccessFailed;
        }
        #endregion Eventos

    }
}
