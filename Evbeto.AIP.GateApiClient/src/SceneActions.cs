/*
 * Scene actions grouped by kind: change volume, join an emitter channel, join a local channel and
 * leave a channel, each naming target devices as strings. SceneActions holds one array per kind,
 * and every array, including each action's Devices, starts empty rather than null.
 */
namespace Evbeto.AIP.GateApiClient
{
    public class ChangeVolumeSceneAction
    {
        public int Volume { get; set; }
        public string[] Devices { get; set; } = new string[0];
    }

    public class JoinEmitterChannelSceneAction
    {
        public string Emitter { get; set; }
        public string[] Devices { get; set; } = new string[0];
    }

    public class JoinLocalChannelSceneAction
    {
        public string ChannelId { get; set; }
        public string[] Devices { get; set; } = new string[0];
    }

    public class LeaveChannelSceneAction
    {
        public string[] Devices { get; set; } = new string[0];
    }

    public class SceneActions
    {
        public ChangeVolumeSceneAction[] ChangeVolume { get; set; } = new ChangeVolumeSceneAction[0];
        public JoinEmitterChannelSceneAction[] JoinEmitterChannel { get; set; } = new JoinEmitterChannelSceneAction[0];
        public JoinLocalChannelSceneAction[] JoinLocalChannel { get; set; } = new JoinLocalChannelSceneAction[0];
        public LeaveChannelSceneAction[] LeaveChannel { get; set; } = new LeaveChannelSceneAction[0];
    }
}
