using System;
using AoComponents.Views;

namespace AoComponents.Services
{
    /// <summary>
    /// Gives the player window of a channel: the open one, else a new one.
    /// </summary>
    public interface IPlayerFactory
    {
        IPlayerView GetPlayer(Guid uuidStream);
    }
}
