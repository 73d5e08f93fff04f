/*
 * Describes fluent options for creating a stream asynchronously: each option method returns its
 * own interface so calls can be chained, and Task yields the created AipStream. Local, online and
 * sound-device options differ only in the start selector each offers.
 */
using System;
using System.Threading.Tasks;

namespace Evbeto.AIP.Helpers
{
    public interface IStreamAsyncCreationOptions
    {
        Task<AipStream> Task { get; }
    }

    public interface ILocalStreamAsyncOptions : IStreamAsyncCreationOptions
    {
        ILocalStreamAsyncOptions StartTrack(int position);
        ILocalStreamAsyncOptions DoAction(Action<AipStream> action);
    }

    public interface IOnlineStreamAsyncOptions : IStreamAsyncCreationOptions
    {
        IOnlineStreamAsyncOptions StartResource(int position);
        IOnlineStreamAsyncOptions DoAction(Action<AipStream> action);
    }

    public interface ISoundDeviceStreamAsyncOptions : IStreamAsyncCreationOptions
    {
        ISoundDeviceStreamAsyncOptions DoAction(Action<AipStream> action);
    }
}
