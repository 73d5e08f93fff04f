/*
 * Translates between the gate API's Scene records and the app's ProgramacionAcciones schedules, in
 * both directions. ToGoModel resolves the MACs and compressed channel ids in a scene through the
 * device and channel repositories, so it needs the instance those repositories were injected into.
 * ToGateModel is static: it only reads the MACs and channel Guids already held by the schedule, so
 * it works without any repository. Each scene action list maps one-to-one onto an action subclass:
 * volume, local channel, emitter and leave channel.
 */
using AoComponents.Helpers;
using AoComponents.Model;
using AoComponents.Model.Programaciones;
using Evbeto.AIP.GateApiClient;
using System.Collections.Generic;
using System.Linq;

namespace AoComponents.Services.Programaciones
{
    public class GateSceneModelConverter
    {
        private readonly IRepositorioDispositivos repositorioDispositivos;
        private readonly IRepositorioCanales repositorioCanales;
        public GateSceneModelConverter(IRepositorioDispositivos repositorioDispositivos, IRepositorioCanales repositorioCanales)
        {
            this.repositorioDispositivos = repositorioDispositivos;
            this.repositorioCanales = repositorioCanales;
        }

        /// <summary>
        /// Looks up each MAC lazily and silently drops those the repository returns null for, so a
        /// scene naming an unknown device yields an action over fewer devices rather than a null
        /// entry. For example, MACs A, B and C with B unknown give devices A and C.
        /// </summary>
        private IEnumerable<Dispositivo> GetDispositivos(IEnumerable<string> macs)
        {
            return macs.Select(mac => repositorioDispositivos.DispositivoByMac(mac)).Where(d => d != null);
        }

        /// <summary>
        /// Schedules coming from the gate are always marked Activado. Actions are appended grouped
        /// by type in a fixed order: volume, local channel, emitter, then leave channel. Any
        /// ordering that existed across types in the source is not preserved.
        /// </summary>
        public ProgramacionAcciones ToGoModel(Scene scene)
        {
            var model = new ProgramacionAcciones(scene.Id)
            {
                Activado = true,
                Descripcion = scene.Name,
                DiasSemana = scene.DaysOfWeek,
                Inicio = scene.StartAt
            };
            var calls = scene.Actions.ChangeVolume.Select(action => new AccionCambioVolumen(action.Volume, GetDispositivos(action.Devices).ToArray()));
            // Channel ids arrive in compressed form and are expanded back to a Guid before the
            // channel lookup.
            IEnumerable<AccionProgramacion> msgs = scene.Actions.JoinLocalChannel.Select(action => new AccionCambioCanal(repositorioCanales.CanalPorGuid(GuidUtils.Decompress(action.ChannelId)), GetDispositivos(action.Devices).ToArray()));
            // The emitter is looked up directly by MAC and, unlike the target devices, is not
            // filtered for null.
            IEnumerable<AccionProgramacion> emisores = scene.Actions.JoinEmitterChannel.Select(action => new AccionReproducirEmisor(repositorioDispositivos.DispositivoByMac(action.Emitter), GetDispositivos(action.Devices)));
            IEnumerable<AccionProgramacion> silenciar = scene.Actions.LeaveChannel.Select(action => new AccionSilenciarCanal(GetDispositivos(action.Devices)));

            calls.Concat(msgs).Concat(emisores).Concat(silenciar).ForEach(accion =>
            {
                model.Acciones.Add(accion);
            });
            // A missing DateRange means the schedule has no date limits. In that case FechaInicio
            // and FechaFin are left untouched.
            if (scene.DateRange != null)
            {
                model.HayFechasLimite = true;
                model.FechaInicio = scene.DateRange.From;
                model.FechaFin = scene.DateRange.To;
            }
            else
            {
                model.HayFechasLimite = false;
            }

            return model;
        }

        /// <summary>
        /// Actions are split by runtime type with OfType. Any AccionProgramacion that is not one of
        /// the four handled subclasses is left out of the scene.
        /// </summary>
        public static Scene ToGateModel(ProgramacionAcciones programacion)
        {
            var scene = new Scene
            {
                Name = programacion.Descripcion,
                DaysOfWeek = programacion.DiasSemana,
                Id = programacion.Uid,
                StartAt = programacion.Inicio
            };

            // FechaInicio and FechaFin are copied only when HayFechasLimite is set. Otherwise
            // DateRange stays unset, which ToGoModel reads back as no limits.
            if (programacion.HayFechasLimite)
            {
                scene.DateRange = new DateRange
                {
                    From = programacion.FechaInicio,
                    To = programacion.FechaFin
                };
            }

            scene.Actions.JoinLocalChannel = programacion.Acciones.OfType<AccionCambioCanal>().Select(a => new JoinLocalChannelSceneAction
            {
                Devices = a.Dispositivos.Select(MacSelector).ToArray(),
                ChannelId = GuidUtils.Compress(a.Canal.Id)
            }).ToArray();
            scene.Actions.JoinEmitterChannel = programacion.Acciones.OfType<AccionReproducirEmisor>().Select(a => new JoinEmitterChannelSceneAction
            {
                Devices = a.Dispositivos.Select(MacSelector).ToArray(),
                Emitter = a.Emisor.MAC
            }).ToArray();
            scene.Actions.ChangeVolume = programacion.Acciones.OfType<AccionCambioVolumen>().Select(a => new ChangeVolumeSceneAction
            {
                Devices = a.Dispositivos.Select(MacSelector).ToArray(),
                Volume = a.Valor
            }).ToArray();
            scene.Actions.LeaveChannel = programacion.Acciones.OfType<AccionSilenciarCanal>().Select(a => new LeaveChannelSceneAction
            {
                Devices = a.Dispositivos.Select(MacSelector).ToArray()
            }).ToArray();

            return scene;
        }

        private static string MacSelector(Dispositivo d)
        {
            return d.MAC;
        }
    }
}
