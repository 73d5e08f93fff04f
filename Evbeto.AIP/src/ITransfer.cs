/*
 * Describes a pausable, cancellable file transfer tied to a device MAC, with progress, state and
 * change events, a director and a visitor hook.
 */
using System;

namespace Evbeto.AIP
{
    public interface ITransfer : IRemoteOperation
    {
        Guid Id { get; }
        ITransferDirector Director { get; }

        string Mac { get; }

        string Name { get; }
        string Filepath { get; }

        int Progress { get; }

        TransferState State { get; }

        event EventHandler StateChanged;
        event EventHandler ProgressChanged;

        void Accept(ITransferVisitor visitor);
    }
}
