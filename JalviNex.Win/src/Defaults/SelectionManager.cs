/*
 * Keeps the current selection as a list whose items all share one runtime type, setting each
 * item's IsSelected flag as it joins or leaves the list. Subscribing to the event aggregator lets
 * a project change clear the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Caliburn.Micro;
using JalviNex.Win.Infrastructure;
using JalviNex.Win.Infrastructure.Messages;

namespace JalviNex.Win.Defaults
{
	internal sealed class SelectionManager : ISelectionManager, IHandle<ActiveProjectChanged>
	{
		public int Count
		{
			get { return SelectedItems.Count; }
		}

		public ISelectable this[int index]
		{
			get { return SelectedItems[index]; }
		}

		private readonly List<ISelectable> SelectedItems = new List<ISelectable>();

		public SelectionManager(IEventAggregator eventAggregator)
		{
			eventAggregator.Subscribe(this);
		}

		public void SelectSingle(ISelectable item)
		{
			// Remembered before clearing, so that picking the sole selected item again toggles it
			// off and leaves nothing selected.
			ISelectable prevItem = (Count == 1) ? SelectedItems[0] : null;
			Deselect();
			if (!item.Equals(prevItem))
			{
				item.IsSelected = true;
				SelectedItems.Add(item);
			}
		}

		public void SelectMany(ISelectable item)
		{
			// Picking an item of another runtime type starts a new selection, which keeps all
			// items of one type.
			if (Count > 0 && (item.GetType() != SelectedItems[0].GetType()))
			{
				Deselect();
			}

			int index = SelectedItems.IndexOf(item);
			if (index == -1)
			{
				item.IsSelected = true;
				SelectedItems.Add(item);
			}
			else
			{
				item.IsSelected = false;
				SelectedItems.RemoveAt(index);
			}
		}

		public void Deselect()
		{
			SelectedItems.ForEach(s => { s.IsSelected = false; });
			SelectedItems.Clear();
		}

		public bool IsOfType<T>()
			where T : ISelectable
		{
			// Compares exact types on the first item, so a subclass of T gives false.
			return Count > 0 && SelectedItems[0].GetType() == typeof(T);
		}

		public IEnumerator<ISelectable> GetEnumerator()
		{
			return SelectedItems.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return SelectedItems.GetEnumerator();
		}

		public void Handle(ActiveProjectChanged message)
		{
			Deselect();
		}
	}
}
