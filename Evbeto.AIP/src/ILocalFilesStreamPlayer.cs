/*
 * Controls a stream that plays local files: it manages the track list, playback state, the repeat,
 * random and monitoring flags, and transport commands. Property changes are reported through
 * parameterless EventHandler events, so handlers reread properties, while list edits and media
 * errors use TrackEventHandler.
 */
using System;
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface ILocalFilesStreamPlayer : IStreamPlayer
    {
        IEnumerable<AudioTrack> Tracks { get; }
        int TrackCount { get; }

        bool Repeat { get; set; }
        bool Random { get; set; }

        PlaybackState State { get; }
        AudioTrack Current { get; }
        TimeSpan Progress { get; }

        bool MonitorEnabled { get; set; }

        event EventHandler MonitorEnabledChanged;
        event EventHandler RepeatChanged;
        event EventHandler RandomChanged;
        event EventHandler StateChanged;
        event EventHandler CurrentChanged;
        event EventHandler ProgressChanged;

        event TrackEventHandler TrackAdded;
        event TrackEventHandler TrackRemoved;
        event TrackEventHandler TrackMoved;
        event TrackEventHandler ErrorMedia;

        /// <summary>
        /// Unlike ErrorMedia, which reports through TrackEventHandler, PlaybackError carries no
        /// track.
        /// </summary>
        event EventHandler PlaybackError;

        void AddTrack(string filepath);
        void RemoveTrack(int position);
        void MoveTracks(int[] sourceIndices, int targetIndex);      // Move array of tracks to desired target position
        void MoveTrack(int sourceIndex, int targetIndex);           // Move one track to desired target position

        void Pause();
        void Resume();

        void Stop();
        void Start();
        void StartTrack(int trackPosition);
        void StartTrack(Guid trackId);

        void Next();
        void Previous();
        /// <summary>
        /// Seek takes a TimeSpan offset, the same type that Progress reports.
        /// </summary>
        void Seek(TimeSpan time);
    }
}
