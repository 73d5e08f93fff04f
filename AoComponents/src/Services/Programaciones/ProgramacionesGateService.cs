/*
 * Implements the schedule service against one gate device's scene API. Reads fetch all scenes and
 * convert each through GateSceneModelConverter. Writes convert a schedule to a Scene and send its
 * fields as a NewScene.
 */
using AoComponents.Helpers;
using AoComponents.Model;
using Evbeto.AIP.GateApiClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace AoComponents.Services.Programaciones
{
    public class ProgramacionesGateService : IProgramacionesService
    {
        private readonly GateSceneModelConverter ModelConverter;

        public IAipGateClient Client { get; }
        public IRepositorioDispositivos RepositorioDispositivo { get; }
        public IRepositorioCanales RepositorioCanales { get; }

        public ProgramacionesGateService(Dispositivo dispositivo, IAipGateClient aipGateClient, IRepositorioDispositivos repoDispositivos, IRepositorioCanales repoCanales)
        {
            Client = aipGateClient;
            RepositorioDispositivo = repoDispositivos;
            RepositorioCanales = repoCanales;
            Source = dispositivo;
            ModelConverter = new GateSceneModelConverter(RepositorioDispositivo, RepositorioCanales);
        }

        public Dispositivo Source { get; }
        public bool Habilitado { get; set; }
        /// <summary>
        /// Fixed to false for this implementation.
        /// </summary>
        public bool PuedeDeshabilitar => false;

        public event EventHandler HabilitadoChanged;
        public event ProgramacionesEventHandler ProgramacionesIniciadas;

        public Task BorrarAsync(ProgramacionAcciones programacion)
        {
            return Client.Scenes.Delete(programacion.Uid);
        }

        /// <summary>
        /// The Guid is compressed to the same form scenes store in ChannelId, so the comparison is
        /// a plain string match. The method fetches every scene on each call and returns true if
        /// any local-channel action in any scene targets the channel.
        /// </summary>
        public async Task<bool> EsCanalDeAccion(Guid uidCanal)
        {
            string decodedId = GuidUtils.Compress(uidCanal);
            var actions = await Client.Scenes.GetAll();
            var channelActions = actions.SelectMany(scene => scene.Actions.JoinLocalChannel).Where(action => action.ChannelId == decodedId);
            return channelActions.Any();
        }

        public async Task<IReadOnlyCollection<ProgramacionAcciones>> GetProgramaciones()
        {
            var scenes = await Client.Scenes.GetAll();
            return scenes.Select(ModelConverter.ToGoModel).AsReadOnlyCollection();
        }

        /// <summary>
        /// NewScene carries every field except the id. The id is passed separately so the gate
        /// knows which scene to replace.
        /// </summary>
        public Task EditarAsync(ProgramacionAcciones programacion)
        {
            var scene = GateSceneModelConverter.ToGateModel(programacion);
            var updateModel = new NewScene
            {
                Actions = scene.Actions,
                DateRange = scene.DateRange,
                DaysOfWeek = scene.DaysOfWeek,
                Name = scene.Name,
                StartAt = scene.StartAt
            };
            return Client.Scenes.Update(scene.Id, updateModel);
        }

        public Task<ProgramacionAcciones> CrearNuevaAsync(ProgramacionAcciones nuevaProgramacion)
        {
            var scene = GateSceneModelConverter.ToGateModel(nuevaProgramacion);
            var updateModel = new NewScene
            {
                Actions = scene.Actions,
                DateRange = scene.DateRange,
                DaysOfWeek = scene.DaysOfWeek,
                Name = scene.Name,
                StartAt = scene.StartAt
            };
            // The created scene returned by the gate is converted back to a schedule, so the
            // caller gets the gate-assigned id. If creation fails, reading t.Result throws, and
            // that exception faults the returned task.
            return Client.Scenes.CreateNew(updateModel).ContinueWith(t => ModelConverter.ToGoModel(t.Result));
        }
    }
}
