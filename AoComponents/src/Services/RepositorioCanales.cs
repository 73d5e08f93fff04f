/*
 * Presents the audio library's streams as Canal models and relays the library's stream lifecycle
 * events. The constructor subscribes to four controller events: local stream created, local stream
 * deleted, external stream detected and external stream disappeared. Each event is re-raised as
 * CanalNuevo or CanalDestruido. Whether a channel is permanent is asked of the permanent-channel
 * manager. Deletion is limited to channels generated at the local MAC. It first goes through
 * BorrandoCanal, where subscribers may decide; if none does, a confirmation dialog asks the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AoComponents.Localization;
using AoComponents.Model;
using TelveRel;
using Evbeto.AIP;

namespace AoComponents.Services
{
    public class RepositorioCanales : IRepositorioCanales
    {
        private readonly string _localMac;
        private readonly IDeviceControl _deviceControl;
        private readonly IAudioStreamControl _audioStreamControl;
        private readonly IGestorCanalesPermanentes _gestorPermanentes;
        private readonly IUserDialogService _userDialogService;

        public RepositorioCanales(IAudioStreamControl control, IDeviceControl devicesControl, IGestorCanalesPermanentes permanentesInfoProvider, IUserDialogService userDialogService, string localMac)
        {
            _deviceControl = devicesControl;
            _gestorPermanentes = permanentesInfoProvider;
            _userDialogService = userDialogService;
            _audioStreamControl = control;
            _audioStreamControl.StreamCreated += Control_CanalLocalIniciado;
            _audioStreamControl.StreamDeleted += Control_CanalLocalDestruido;
            _audioStreamControl.ExternalStreamDetected += Control_CanalExternoDetectado;
            _audioStreamControl.ExternalStreamDisappeared += Control_CanalExternoDestruido;
            _localMac = localMac;
        }
        
        public Canal CanalPorGuid(Guid uid)
        {
            // GetStream covers local streams. When it returns null, the id is looked up among the
            // external streams, and that channel is built without a permanence flag.
            var canal = _audioStreamControl.GetStream(uid);
            
            if (canal != null)
            {
                return Canal.FromCanalAudio(canal, _gestorPermanentes.EsPermanente(uid));
            }
            return Canal.FromCanalAudio(CanalExternoPorGuid(uid));
        }

        public void Borrar(Guid uid)
        {
            var canal = CanalPorGuid(uid);
            // A channel generated at any other MAC throws here, before any event is raised or
            // dialog is shown.
            if (canal.MacGeneradora != _localMac)
            {
                throw new InvalidOperationException("Solo se pueden borrar los canales locales");
            }
            var args = new BorrandoCanalAudioEventArgs(canal);
            OnBorrandoCanal(args);
            // Cancel is nullable, and deletion happens only when it holds an explicit false.
            if (args.Cancel == false)
            {
                var stream = _audioStreamControl.GetStream (uid);
                _audioStreamControl.DeleteLocalStream(stream.ID);
            }
        }

        private AipStream CanalExternoPorGuid(Guid uid)
        {
            return _audioStreamControl.ExternalStreams.SingleOrDefault(st => st.ID == uid);
        }

        public IEnumerable<Canal> Canales
        {
            // Lists only the controller's Streams, projected again on each enumeration, so
            // external streams are not included.
            get { return _audioStreamControl.Streams.Select(stream => Canal.FromCanalAudio(stream, _gestorPermanentes.EsPermanente (stream.ID))); }
        }

        private void Control_CanalExternoDetectado(object sender, ExternalAudioStreamEventArgs e)
        {
            OnCanalNuevo(e.Stream);
        }

        private void Control_CanalLocalIniciado(object sender, AudioStreamEventArgs e)
        {
            OnCanalNuevo(e.Stream);
        }

        private void Control_CanalLocalDestruido(object sender, AudioStreamEventArgs e)
        {
            // A local stream's generator is this machine, so true is passed and GeneradorApagado
            // comes out false.
            OnCanalDestruido(e.Stream, true);
        }

        private void Control_CanalExternoDestruido(object sender, ExternalAudioStreamEventArgs e)
        {
            // The generator counts as switched off when the device controller no longer knows the
            // source MAC. For example, if the device is still found, generadorExiste is true and
            // GeneradorApagado is false.
            var generadorExiste = _deviceControl.DeviceByMac(e.Device.MAC) != null;
            OnCanalDestruido(e.Stream, generadorExiste);
        }

        private void OnCanalNuevo(AipStream canal)
        {
            if (CanalNuevo != null)
            {
                // New-channel events are built without a permanence lookup, unlike
                // destroyed-channel events.
                var args = new CanalAudioEventArgs(Canal.FromCanalAudio(canal));
                CanalNuevo(this, args);
            }
        }

        private void OnCanalDestruido(AipStream canal, bool generadorExiste)
        {
            if (CanalDestruido != null)
            {
                // GeneradorApagado is the negation of generadorExiste.
                var args = new CanalAudioDestruidoEventArgs(Canal.FromCanalAudio(canal,_gestorPermanentes.EsPermanente (canal.ID)), !generadorExiste);
                CanalDestruido(this, args);
            }
        }

        private void OnBorrandoCanal(BorrandoCanalAudioEventArgs e)
        {
            if (BorrandoCanal != null)
            {
                BorrandoCanal(this, e);
            }
            // A null Cancel means no subscriber decided. A confirmation dialog is then shown,
            // worded differently for permanent channels, and Cancel becomes the opposite of the
            // user's answer.
            if (!e.Cancel.HasValue) //cancel no se consultó en los suscriptores
            {
                var strings = new StringResourceManager();
                var titulo = e.CanalAudio.Nombre;
                var texto = e.CanalAudio.EsPermanente ? strings.GetString("common.MessageBox.PreguntaBorrarPermanente.Text", e.CanalAudio.Nombre) : strings.GetString("common.messagebox.preguntadescartar.text", e.CanalAudio.Nombre);
                using (var preguntaBorrar = _userDialogService.GetAskDelete(titulo, texto))
                {
                    preguntaBorrar.Show();
                    e.Cancel = !preguntaBorrar.DialogResult.Value;
                }
            }
        }

        public event CanalAudioEventHandler CanalNuevo;
        public event CanalAudioDestruidoEventHandler CanalDestruido;
        public event BorrandoCanalAudioEventHandler BorrandoCanal;
    }
}
