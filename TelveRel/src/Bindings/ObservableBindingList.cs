/*
 * A BindingList that also raises a list change for an item whenever that item reports a property
 * change. It keeps a private mirror, _attachedItems, in the same order as the list. On a deletion
 * the item is already gone from the list, so the mirror is what tells it which item to unsubscribe
 * from. The ListChanged handler keeps the mirror in step: adds subscribe, deletes unsubscribe,
 * moves and replacements realign it, and a reset rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TelveRel.Bindings
{
	public class ObservableBindingList<T> : BindingList<T>
	{
		private readonly List<T> _attachedItems = new List<T>();

		public ObservableBindingList()
			: base()
		{
			this.ListChanged += this.BindingList_ListChanged;
		}

		private void BindingList_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				this.AttachProptyChangedNotificationIfCan(this[e.NewIndex], e.NewIndex);
			}
			else if (e.ListChangedType == ListChangedType.ItemDeleted)
			{
				this.DettachProptyChangedNotificationIfCan(e.NewIndex);
			}
			else if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				this.UpdateIndexOfAttachedItem(e.NewIndex, e.OldIndex);
			}
			else if (e.ListChangedType == ListChangedType.Reset)
			{
				// A reset may have changed any number of items, so every subscription is dropped
				// from the end and then the whole list is subscribed again.
				while (_attachedItems.Count > 0)
					this.DettachProptyChangedNotificationIfCan(_attachedItems.Count - 1);

				for (int i = 0; i < this.Count; i++)
					this.AttachProptyChangedNotificationIfCan(this[i], i);
			}
		}

		private void AttachProptyChangedNotificationIfCan(T item, int itemIndex)
		{
			_attachedItems.Insert(itemIndex, item);

			var notifyPropertyChanged = item as INotifyPropertyChanged;

			if (notifyPropertyChanged == null)
				return;

			notifyPropertyChanged.PropertyChanged += this.Item_PropertyChanged;
		}

		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var item = (T)sender;
			// The item is found by position each time, so an item held twice is reported at its
			// first position. ResetItem then raises ItemChanged with no old index, which the
			// handler treats as a possible replacement.
			int itemIndex = this.IndexOf(item);

			this.ResetItem(itemIndex);
		}

		private void DettachProptyChangedNotificationIfCan(int index)
		{
			var notifyPropertyChanged = _attachedItems[index] as INotifyPropertyChanged;

			_attachedItems.RemoveAt(index);

			if (notifyPropertyChanged == null)
				return;

			notifyPropertyChanged.PropertyChanged -= this.Item_PropertyChanged;
		}

		private void UpdateIndexOfAttachedItem(int newIndex, int oldIndex)
		{
			// A negative old index means the change was not a move; an item replaced in place is swapped in the mirror.
			if (oldIndex < 0)
			{
				if (!object.ReferenceEquals(_attachedItems[newIndex], this[newIndex]))
				{
					this.DettachProptyChangedNotificationIfCan(newIndex);
					this.AttachProptyChangedNotificationIfCan(this[newIndex], newIndex);
				}
				return;
			}

			var itemToMove = _attachedItems[oldIndex];

			_attachedItems.RemoveAt(oldIndex);
			_attachedItems.Insert(newIndex, itemToMove);
		}
	}
}
