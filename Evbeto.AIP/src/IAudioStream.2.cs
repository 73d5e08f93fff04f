/*
 * Identifies an audio stream by its numeric id, previous id and Guid, along with its name and
 * kinds.
 */
using System;

namespace Evbeto.AIP
{
    public interface IAudioStream
    {
        int Id { get; }
        int OldId { get; }
        Guid UID { get; }
        string Name { get; }
        StreamContentType ContentType { get; }
        StreamType Type { get; }
    }
}
