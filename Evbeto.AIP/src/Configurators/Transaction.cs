using System;

namespace Evbeto.AIP.Configurators {
    /// <summary>
    /// Represents a transaction responsible for committing all the operations accomplished within in.
    /// Useful for grouping multiple operations, such as write configuration files and reboot a device.
    /// </summary>
    public abstract class Transaction : IDisposable
	{
		/// <summary>
		/// Method called upon transaction commit
		/// </summary>
		private readonly Action _onCommit;

		/// <summary>
		/// Child transaction, "parent" needs to be committed before "child"
		/// </summary>
		private readonly Transaction _childTransaction;

		/// <summary>
		/// Flag to determine if this transaction was already committed, to only try to commit it once.
		/// </summary>
		private bool _committed = false;

		/// <summary>
		/// The child is committed after this one, so the parent's commit always comes first.
		/// </summary>
		public Transaction(Action onCommit, Transaction childTransaction)
		{
			_onCommit = onCommit;
			_childTransaction = childTransaction;
		}

		/// <summary>
		/// Used for ProceduralTransaction
		/// </summary>
		public Transaction() { }

		/// <summary>
		/// Commit all the operations made within this transaction to the device.
		/// </summary>
		public void Commit()
		{
			// Commit is idempotent, so a Dispose after an explicit Commit does nothing more.
			if (_committed)
				return;

			if (_onCommit != null)
				_onCommit();
			
			// The flag is set only after _onCommit returns; if it throws, the transaction stays
			// uncommitted, the child is skipped, and a later Commit retries.
			_committed = true;

			if (_childTransaction != null)
				_childTransaction.Commit();
		}

		public void Dispose()
		{
			// Disposing commits, so a using block commits when it exits, even after an exception.
			Commit();
		}
	}
}
