/*
 * Dispatches any scheduled action to the runner for its concrete type. All four runners are built
 * once in the constructor: the channel assigner is shared by the channel-change, emitter and
 * silence runners, and the volume assigner is used by the volume runner.
 */
using AoComponents.Model.Programaciones;
using System;

namespace AoComponents.Services.Programaciones
{
    public class AccionesMultiTipoRunner : IAccionRunner<AoComponents.Model.Programaciones.AccionProgramacion>
    {
        readonly AccionCambioCanalRunner _cambioCanalRunner;
        readonly AccionCambioVolumenRunner _cambioVolumenRunner;
        readonly AccionRepoducirEmisorRunner _reproducirEmisorRunner;
        AccionSilenciarCanalRunner _silenciarCanalRunner;

        public AccionesMultiTipoRunner(IAsignadorCanales asignadorCanales, IAsignadorVolumenes asignadorVolumenes)
        {
            _cambioCanalRunner = new AccionCambioCanalRunner(asignadorCanales);
            _cambioVolumenRunner = new AccionCambioVolumenRunner(asignadorVolumenes);
            _reproducirEmisorRunner = new AccionRepoducirEmisorRunner(asignadorCanales);
            _silenciarCanalRunner = new AccionSilenciarCanalRunner(asignadorCanales);
        }

        public void Run(AccionProgramacion accion)
        {
            // Cases are tested in order by type. A null action matches no type pattern and, like
            // any unlisted action type, reaches the default branch and throws
            // NotImplementedException.
            switch (accion)
            {
                case AccionCambioCanal a:
                    _cambioCanalRunner.Run((AccionCambioCanal)accion);
                    break;
                case AccionCambioVolumen a:
                    _cambioVolumenRunner.Run((AccionCambioVolumen)accion);
                    break;
                // The emitter runner catches DeviceNotFoundException, so a missing emitter ends
                // this call quietly instead of failing.
                case AccionReproducirEmisor a:
                    _reproducirEmisorRunner.Run((AccionReproducirEmisor)accion);
                    break;
                case AccionSilenciarCanal a:
                    _silenciarCanalRunner.Run((AccionSilenciarCanal)accion);
                    break;
                default:
                    throw new NotImplementedException("There is no runner to execute the action");
            }
        }
    }
}
