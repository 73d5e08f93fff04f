/*
 * Manages file transfers to and from devices, and the firmware updates built on them.
 * TransferRepository numbers each transfer, lists it, and matches the link's progress and end
 * messages back to it by that number. After an end or a cancel, it starts the first queued
 * transfer for the same MAC. Each Transfer guards its state with a FiniteStateMachine of allowed
 * paths and reaches the link through the repository. UpdateControl turns a transfer's end, and the
 * device's loss and return, into the steps of an update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Evbeto.AIP.Helpers;

namespace Evbeto.AIP.Private
{
    /// <summary>
    /// File transfers to and from devices: one at a time per device, the others queued until it
    /// ends.
    /// </summary>
    internal class TransferRepository : HubControl, ITransferRepository
    {
        private readonly List<Transfer> _transfers = new List<Transfer>();
        /// <summary>
        /// Incremented with Interlocked so numbers stay unique; the first one is 1.
        /// </summary>
        private int _lastNumber;

        public TransferRepository(IAipDeviceLink link) : base(link)
        {
        }

        public event TransferEventHandler TransferCreated;
        public event TransferEventHandler TransferDeleted;

        public IEnumerable<ITransfer> Transfers
        {
            get { lock (_transfers) return _transfers.ToArray(); }
        }

        public bool ShouldBeQueued(ITransfer transfer)
        {
            // Only another InProgress transfer to the same MAC counts. Queued, paused or ended
            // transfers do not block.
            lock (_transfers) return _transfers.Any(t => t != transfer && t.Mac == transfer.Mac && t.State == TransferState.InProgress);
        }

        /// <summary>
        /// A new transfer starts at once unless its device is busy; remote null sends a firmware image.
        /// </summary>
        internal Transfer Add(string mac, string name, string localPath, RemoteEntry remote, bool upload, Action<ITransferVisitor> accept)
        {
            // The transfer is listed and announced before Start, which leaves it Queued when its
            // device is busy.
            var transfer = new Transfer(this, Interlocked.Increment(ref _lastNumber), mac, name, localPath, remote, upload, accept);
            lock (_transfers) _transfers.Add(transfer);
            Raise(() => TransferCreated?.Invoke(this, new TransferEventArgs(transfer)));
            transfer.Start();
            return transfer;
        }

        /// <summary>
        /// Drops the transfers that ended, whether done, cancelled or failed.
        /// </summary>
        public void ClearCompletedTransfers()
        {
            Transfer[] ended;
            lock (_transfers)
            {
                // Paused, Queued and InProgress transfers stay in the list. The TransferDeleted
                // events are raised outside the lock.
                ended = _transfers.Where(t => t.State == TransferState.Completed || t.State == TransferState.Canceled || t.State == TransferState.Error).ToArray();
                _transfers.RemoveAll(ended.Contains);
            }
            foreach (var transfer in ended)
                Raise(() => TransferDeleted?.Invoke(this, new TransferEventArgs(transfer)));
        }

        public override void Message(uint idEvent, uint param1, uint param2, uint idStream)
        {
            var kind = (LinkEvent)idEvent;
            if (kind != LinkEvent.TransferProgress && kind != LinkEvent.TransferEnded) return;
            Transfer transfer;
            // param1 carries the number given at Add. An unknown number is ignored.
            lock (_transfers) transfer = _transfers.FirstOrDefault(t => t.Number == param1);
            if (transfer == null) return;
            if (kind == LinkEvent.TransferProgress)
            {
                // For a progress message, param2 is the percentage.
                transfer.OnProgress((int)param2);
                return;
            }
            // For an end message, a param2 of 1 means done and any other value means failure.
            // Either way, the device is then free for its next queued transfer.
            transfer.OnEnded(param2 == 1);
            StartNext(transfer.Mac);
        }

        internal void StartNext(string mac)
        {
            Transfer next;
            // Queued transfers start in the order they were added, and Start checks the device
            // again.
            lock (_transfers) next = _transfers.FirstOrDefault(t => t.Mac == mac && t.State == TransferState.Queued);
            next?.Start();
        }

        internal void Send(Action action) => Raise(action);

        /// <summary>
        /// Re-exposes the base Link as internal so that Transfer can call the link.
        /// </summary>
        internal new IAipDeviceLink Link => base.Link;
    }

    /// <summary>
    /// One transfer; its states follow the paths a transfer can take.
    /// </summary>
    internal class Transfer : ITransfer
    {
        private readonly TransferRepository _repository;
        private readonly FiniteStateMachine<TransferState> _state = new FiniteStateMachine<TransferState>();
        private readonly RemoteEntry _remote;
        private readonly bool _upload;
        private readonly Action<ITransferVisitor> _accept;
        /// <summary>
        /// Records whether the link was told to start this transfer, which decides between
        /// StartTransfer and ControlTransfer. A cancel or a failed end clears it, so a retry starts
        /// over.
        /// </summary>
        private bool _sent;

        public Transfer(TransferRepository repository, int number, string mac, string name, string localPath, RemoteEntry remote,
                        bool upload, Action<ITransferVisitor> accept)
        {
            _repository = repository;
            Number = number;
            Mac = mac;
            Name = name;
            Filepath = localPath;
            _remote = remote;
            _upload = upload;
            _accept = accept;
            // Canceled and Error lead back to InProgress, which is how a retry runs. No path
            // leaves Completed.
            _state.AddPath(TransferState.Queued, TransferState.InProgress).AddPath(TransferState.Queued, TransferState.Canceled)
                  .AddPath(TransferState.Queued, TransferState.Paused)
                  .AddPath(TransferState.InProgress, TransferState.Paused).AddPath(TransferState.InProgress, TransferState.Completed)
                  .AddPath(TransferState.InProgress, TransferState.Error).AddPath(TransferState.InProgress, TransferState.Canceled)
                  .AddPath(TransferState.Paused, TransferState.InProgress).AddPath(TransferState.Paused, TransferState.Canceled)
                  .AddPath(TransferState.Canceled, TransferState.InProgress).AddPath(TransferState.Error, TransferState.InProgress);
            _state.ResetCurrentState(TransferState.Queued);
            // State changes reach StateChanged through the repository's Raise.
            _state.CurrentStateChanged += (s, e) => _repository.Send(() => StateChanged?.Invoke(this, EventArgs.Empty));
        }

        internal int Number { get; }

        public Guid Id { get; } = Guid.NewGuid();
        public ITransferDirector Director => _repository;
        public string Mac { get; }
        public string Name { get; }
        public string Filepath { get; }
        public int Progress { get; private set; }
        public TransferState State => _state.CurrentState;

        public event EventHandler StateChanged;
        public event EventHandler ProgressChanged;

        /// <summary>
        /// Told on the link's thread when the transfer ends (true when done).
        /// </summary>
        internal event Action<bool> Ended;

        public void Accept(ITransferVisitor visitor) => _accept(visitor);

        /// <summary>
        /// Sends a queued transfer when its device is free, or resumes a paused one.
        /// </summary>
        public void Start()
        {
            lock (_state)
            {
                // Only a Queued transfer waits for its device. A Paused, Canceled or failed
                // transfer is not held back even if another transfer to that device is InProgress.
                if (State == TransferState.Queued && Director.ShouldBeQueued(this)) return;
                _state.CurrentState = TransferState.InProgress;
                // The state is read back after the assignment, and the link hears nothing unless
                // the state is now InProgress.
                if (State != TransferState.InProgress) return;
                // A transfer already sent is resumed with ControlTransfer. Otherwise the link is
                // asked to start it from the beginning.
                if (_sent) _repository.Link.ControlTransfer(Number, TransferState.InProgress);
                else _repository.Link.StartTransfer(Number, Mac, Filepath, _remote, _upload);
                _sent = true;
            }
        }

        public void Pause()
        {
            lock (_state)
            {
                // The transfers panel offers pause to a queued transfer, which then waits unsent.
                if (State != TransferState.InProgress && State != TransferState.Queued) return;
                // A paused queued transfer is no longer Queued, so StartNext passes it by until
                // Start is called on it.
                _state.CurrentState = TransferState.Paused;
                // Pausing starts nothing queued for the device, though ShouldBeQueued no longer
                // counts this transfer.
                if (_sent) _repository.Link.ControlTransfer(Number, TransferState.Paused);
            }
        }

        public void Cancel()
        {
            bool wasSent;
            lock (_state)
            {
                var before = State;
                _state.CurrentState = TransferState.Canceled;
                // If the state is unchanged, nothing is sent, started or raised.
                if (State == before) return;
                wasSent = _sent;
                // A retry sends it again.
                _sent = false;
            }
            // The link call and the next queued transfer are handled outside the lock.
            // Ended(false) lets an update waiting on this transfer move to Error.
            if (wasSent) _repository.Link.ControlTransfer(Number, TransferState.Canceled);
            _repository.StartNext(Mac);
            Ended?.Invoke(false);
        }

        internal void OnProgress(int percent)
        {
            Progress = percent;
            _repository.Send(() => ProgressChanged?.Invoke(this, EventArgs.Empty));
        }

        internal void OnEnded(bool done)
        {
            lock (_state)
            {
                // A late end report for a cancelled transfer is dropped.
                if (State == TransferState.Canceled) return;
                // Progress is set to 100 before the state becomes Completed.
                if (done) OnProgress(100);
                _state.CurrentState = done ? TransferState.Completed : TransferState.Error;
                // After a failure, _sent is false, so a retry from Error starts the transfer anew.
                _sent = done;
            }
            Ended?.Invoke(done);
        }
    }

    /// <summary>
    /// Firmware updates, one per device: the image is sent, the device checks it, reboots with it
    /// and comes back.
    /// </summary>
    internal class UpdateControl : IUpdateControl
    {
        private readonly DeviceRegistry _devices;
        private readonly Dictionary<string, DeviceUpdate> _updates = new Dictionary<string, DeviceUpdate>();

        public UpdateControl(DeviceRegistry devices)
        {
            _devices = devices;
            // An update moves to Rebooting when its device goes offline and to UpdateCompleted
            // when the device is seen again. A MAC with no update is ignored.
            devices.Lost += device => Of(device.MAC)?.Advance(UpdateState.Rebooting);
            devices.Seen += device => Of(device.MAC)?.Advance(UpdateState.UpdateCompleted);
        }

        public event DeviceEventHandler UpdateStarted;

        public IEnumerable<IUpdate> Updates
        {
            get { lock (_updates) return _updates.Values.ToArray(); }
        }

        public IUpdate GetDeviceUpdate(string mac) => Of(mac);

        private DeviceUpdate Of(string mac)
        {
            lock (_updates) return _updates.TryGetValue(mac, out var update) ? update : null;
        }

        public IUpdate UpdateDevice(string mac, string path)
        {
            // The online device and the update file's version are read before the transfer exists.
            var device = _devices.Online(mac);
            var version = UpdateFileHelper.GetUpdateInfoFromFile(path).Version.ToString();
            // A null remote entry with upload set to true makes this a firmware image send.
            // Visitors receive the file path and its version.
            var transfer = _devices.Transfers.Add(mac, Path.GetFileName(path), path, null, true, v => v.VisitUpdateUpload(path, version));
            var update = new DeviceUpdate(_devices, mac, transfer);
            // A later update of the same MAC replaces this entry.
            lock (_updates) _updates[mac] = update;
            _devices.Raise(() => UpdateStarted?.Invoke(this, new DeviceEventArgs(device)));
            return update;
        }

        private class DeviceUpdate : IUpdate
        {
            private readonly DeviceRegistry _devices;
            private readonly FiniteStateMachine<UpdateState> _state = new FiniteStateMachine<UpdateState>();

            public DeviceUpdate(DeviceRegistry devices, string mac, Transfer transfer)
            {
                _devices = devices;
                Mac = mac;
                Transfer = transfer;
                // The expected order is Uploading, CheckingFile, Rebooting, then UpdateCompleted,
                // with Error reachable from the first two.
                _state.AddPath(UpdateState.Uploading, UpdateState.CheckingFile).AddPath(UpdateState.CheckingFile, UpdateState.Rebooting)
                      .AddPath(UpdateState.Rebooting, UpdateState.UpdateCompleted)
                      .AddPath(UpdateState.Uploading, UpdateState.Error).AddPath(UpdateState.CheckingFile, UpdateState.Error);
                _state.ResetCurrentState(UpdateState.Uploading);
                _state.CurrentStateChanged += (s, e) => _devices.Raise(() => StateChanged?.Invoke(this, EventArgs.Empty));
                // A finished transfer means the device now checks the file. A failed or cancelled
                // transfer means Error.
                transfer.Ended += done => Advance(done ? UpdateState.CheckingFile : UpdateState.Error);
            }

            public string Mac { get; }
            public UpdateState State => _state.CurrentState;
            public ITransfer Transfer { get; }

            public event EventHandler StateChanged;

            internal void Advance(UpdateState state)
            {
                lock (_state) _state.CurrentState = state;
            }
        }
    }
}
