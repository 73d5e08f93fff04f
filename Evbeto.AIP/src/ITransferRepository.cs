/*
 * Holds transfers, acts as their queueing director, signals creations and deletions, and clears
 * completed ones.
 */
using System.Collections.Generic;

namespace Evbeto.AIP
{
    public interface ITransferRepository : ITransferDirector
    {
        event TransferEventHandler TransferCreated;
        event TransferEventHandler TransferDeleted;

        IEnumerable<ITransfer> Transfers { get; }

        void ClearCompletedTransfers();
    }
}
