using System;

namespace AoComponents.Views
{
    /// <summary>
    /// The player window of a channel.
    /// </summary>
    public interface IPlayerView
    {
        Guid IDCanal { get; }

        /// <summary>
        /// Brings the player to the user's attention.
        /// </summary>
        void Resaltar();

        void Show();
    }
}
