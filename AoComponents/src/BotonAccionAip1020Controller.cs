/*
 * Controls a page that sets one numbered button of a buttons module to play an audio file from the
 * device's file system, with an optional special volume. The constructor reads the button's
 * current file and volume. On activation the view is filled while a loading flag mutes the change
 * handlers. Each file or volume change that differs from the held value is sent at once to the
 * module as a SetAudio configuration. EstaConfigurado raises its event when the button gains or
 * loses a file.
 */
using AoComponents.Data;
using AoComponents.Model;
using AoComponents.Views.Pages;
using TelveRel;
using Evbeto.AIP;
using System;
using System.Linq;

namespace AoComponents
{
    namespace Controllers
    {
        /// <summary>
        /// Tarjeta-Página para configurar acciones de botones de un Dortalix1020.
        /// </summary>
        public class BotonAccionAip1020Controller : BaseViewController<IBotonAccionDortalix1020View>, IBotonAccionAip1020Controller
        {
            private readonly IButtonsModule _moduloBotones;
            private readonly IDeviceFileSystem _gestor;
            /// <summary>
            /// Used both to find the button in the module and to build every configuration sent
            /// back.
            /// </summary>
            private readonly int _numeroBoton;

            private string _archivo;
            /// <summary>
            /// Set only in the constructor, where it decides the initial EstaConfigurado.
            /// </summary>
            private string _archivoOriginal;
            private bool _estaConfigurado;
            private uint _volumenEspecial;
            private bool _cargandoEnVista;

            public BotonAccionAip1020Controller(
                IButtonsModule moduloBotones,
                IDeviceFileSystem gestor,
                int numeroBoton)
            {
                _moduloBotones = moduloBotones;
                _gestor = gestor;
                _numeroBoton = numeroBoton;

                CargarAchivoOriginalSeleccionado();
                // No handler can be attached before the constructor returns, so this first
                // assignment raises no visible event.
                EstaConfigurado = !string.IsNullOrEmpty(_archivoOriginal);
            }

            public bool EstaConfigurado
            {
                get
                {
                    return _estaConfigurado;
                }
                private set
                {
                    if (_estaConfigurado == value)
                    {
                        return;
                    }
                    _estaConfigurado = value;
                    EstaConfiguradoChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public int Numero
            {
                get
                {
                    return _numeroBoton;
                }
            }

            /// <summary> Número de comando adecuado para IDM/IDB </summary>
            public int NumeroAccion
            {
                get
                {
                    // Converts the button number by module. For example, button 10 gives 2 on
                    // module 0 and 1 on any other module.
                    if (_moduloBotones.Number == 0)
                        return Numero - 8;
                    else
                        return Numero - 9;
                }
            }

            public event EventHandler EstaConfiguradoChanged;

            private void CargarAchivoOriginalSeleccionado()
            {
                // Single throws if the module has no button with this number or has several.
                var button = _moduloBotones.Buttons.Single(b => b.Number == _numeroBoton);

                _archivo = button.File;
                _archivoOriginal = _archivo;
                _volumenEspecial = button.SpecialVolume;
            }

            protected override void OnViewActivated()
            {
                base.OnViewActivated();

                View.TituloDeAccion(
                    ResourceManager.GetString("boton_accion_titulo_para_numero", NumeroAccion));

                // Any calls back into SeleccionarArchivo or the volume methods during this fill
                // return without sending a configuration.
                _cargandoEnVista = true;

                View.MostrarArchivoSeleccionado(_archivo);
                View.ListarArchivosDisponibles(_gestor.Files.Select(a => a.Name));
                View.ConfigurarVolumenEspecial(_volumenEspecial);

                _cargandoEnVista = false;
            }

            public void SeleccionarArchivo(string archivo)
            {
                if (_cargandoEnVista)
                {
                    // Evitar ciclos de notificación
                    return;
                }

                if (_archivo == archivo)
                {
                    // No notificar si el valor no ha cambiado
                    return;
                }

                _archivo = archivo;

                EstaConfigurado = !string.IsNullOrEmpty(_archivo);
                View.MostrarArchivoSeleccionado(_archivo);

                Aceptar();
            }

            private void Aceptar()
            {
                // Every send carries both file and volume, so a volume change resends the current
                // file and a file change resends the current volume.
                var buttonConfigForBridge = new ConfigurableButton(_numeroBoton)
                {
                    File = _archivo,
                    Type = ConfigurableButtonType.SetAudio,
                    SpecialVolume = _volumenEspecial,
                };

                _moduloBotones.ConfigureButton(buttonConfigForBridge);
            }

            public void EliminarArchivo()
            {
                // An empty name means no file: EstaConfigurado becomes false and the empty file is
                // sent to the module.
                SeleccionarArchivo("");
            }

            public void DeshabilitarVolumenEspecial()
            {
                if (_cargandoEnVista)
                {
                    // Evitar ciclos de notificación
                    return;
                }

                // Zero is the disabled value, so disabling an already disabled volume sends
                // nothing.
                if (_volumenEspecial == 0)
                {
                    // No notificar si el valor no ha cambiado
                    return;
                }

                _volumenEspecial = 0;
                Aceptar();
            }

            public void HabilitarVolumenEspecial(uint volumen)
            {
                if (_cargandoEnVista)
                {
                    // Evitar ciclos de notificación
                    return;
                }

                if (_volumenEspecial == volumen)
                {
                    // No notificar si el valor no ha cambiado
                    return;
                }

                _volumenEspecial = volumen;
                Aceptar();
            }
        }
    }
}
