/*
 * Hands out the player window for a stream id. It first looks through the MDI parent's open
 * children for a view whose IDCanal matches. If none matches, it builds a new form from the audio
 * stream control's player repository and attaches it to the MDI parent, so a later call finds it.
 * The search runs only when MdiParent, AudioStreamControl and DeviceControl are all set. Until
 * then every call builds a new window.
 */
using System;
using System.Linq;
using Evbeto.AIP;

namespace DortaLix
{
  partial class PlayerFactory : AoComponents.Services.IPlayerFactory
  {
    public PlayerFactory()
		{
    }

    private IAudioStreamControl audioStreamControl;
    public IAudioStreamControl AudioStreamControl
    {
      get { return audioStreamControl; }
      set { audioStreamControl = value; }
    }

    private IDeviceControl deviceControl;
    public IDeviceControl DeviceControl
    {
      get { return deviceControl; }
      set { deviceControl = value; }
    }

    private System.Windows.Forms.Form mdiParent;
    public System.Windows.Forms.Form MdiParent
    {
      get { return mdiParent; }
      set { mdiParent = value; }
    }

    private bool IsInit
    {
      // True only when all three collaborators are assigned. GetPlayer skips the search over open
      // windows without it.
      get { return (mdiParent != null && audioStreamControl != null && deviceControl != null); }
    }

    public AoComponents.Views.IPlayerView GetPlayer(Guid uuidStream, bool inicioCompacto)
    {
      AoComponents.Views.IPlayerView result = null;

      // find on current opened players
      if (IsInit)
      {
        foreach (System.Windows.Forms.Form frm in mdiParent.MdiChildren)
        {
          AoComponents.Views.IPlayerView player = frm as AoComponents.Views.IPlayerView;
          if (player != null)
          {
            // Only the first open child with a matching IDCanal is returned. Children that are not
            // player views are ignored.
            if (player.IDCanal == uuidStream)
            {
              result = player;
              break;
            }
          }
        }
      }

      // create new player if not found
      if (result == null)
      {
        // This can still return null when no local stream has this id.
        result = CrearReproductorCanal(uuidStream, inicioCompacto);
      }

      return result;
    }

    /// <summary>
    /// A new player window for the local stream: PlayerFrm for local files, PlayerOnlineFrm for
    /// an internet source, PlayerCapturaFrm for a sound-card capture; null when no local stream
    /// has that id.
    /// </summary>
    private AoComponents.Views.IPlayerView CrearReproductorCanal(Guid uuidStream, bool inicioCompacto)
    {
      var players = audioStreamControl.PlayerRepository;
      System.Windows.Forms.Form player = null;
      var local = players.LocalFilesStreamPlayers.FirstOrDefault(p => p.Stream.ID == uuidStream);
      var online = players.OnlineStreamPlayers.FirstOrDefault(p => p.Stream.ID == uuidStream);
      var captura = players.OutputDeviceStreamPlayers.FirstOrDefault(p => p.Stream.ID == uuidStream);
      // When an id is found in more than one list, local files come first, then online, then
      // capture. The capture form is built without inicioCompacto.
      if (local != null)
        player = new PlayerFrm(local, audioStreamControl, deviceControl, inicioCompacto);
      else if (online != null)
        player = new PlayerOnlineFrm(online, audioStreamControl, deviceControl, inicioCompacto);
      else if (captura != null)
        player = new PlayerCapturaFrm(captura, audioStreamControl, deviceControl);
      // Attaching the form to the MDI parent puts it in MdiChildren, which is where GetPlayer
      // looks for open players.
      if (player != null)
        player.MdiParent = mdiParent;
      return player as AoComponents.Views.IPlayerView;
    }

    /// <summary>
    /// Same as the two-argument overload, with compact start turned off.
    /// </summary>
    public virtual AoComponents.Views.IPlayerView GetPlayer(Guid uuidStream)
    {
      return GetPlayer(uuidStream, inicioCompacto: false);
    }
  }
}
