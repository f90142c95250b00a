/*
 * Tracks the selection as an ordered list and keeps each item's IsSelected flag matching its
 * membership. Choosing the only selected item again clears the selection, and multi-selection
 * holds items of a single runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JalviNex.Win.Infrastructure
{
  public sealed class SelectionManager : IReadOnlyList<ISelectable>
  {
    private readonly List<ISelectable> SelectedItems = new List<ISelectable>();
    public int Count          { get { return SelectedItems.Count; } }
    public ISelectable this[int index] { get { return SelectedItems[index]; } }

    public void SelectSingle(ISelectable item)
    {
      // When two or more items are selected, previousSelection is null, so the new item always
      // ends up selected alone.
      var previousSelection = Count == 1
        ? SelectedItems[0]
        : null;

      Deselect();
      if (!item.Equals(previousSelection))
      {
        item.IsSelected = true;
        SelectedItems.Add(item);
      }
    }

    public void SelectMany(ISelectable item)
    {
      // An item of a different runtime type drops the whole selection first. Because of this,
      // IsOfType only needs to check the first item.
      if (Count > 0 && item.GetType() != SelectedItems[0].GetType())
      {
        Deselect();
      }

      var index = SelectedItems.IndexOf(item);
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
      SelectedItems.ForEach(s => s.IsSelected = false);
      SelectedItems.Clear();
    }

    public bool IsOfType<T>() where T : ISelectable
      { return Count > 0 && SelectedItems[0].GetType() == typeof(T); }

    public IEnumerator<ISelectable> GetEnumerator()
      { return SelectedItems.GetEnumerator(); }

    IEnumerator IEnumerable.GetEnumerator()
      { return SelectedItems.GetEnumerator(); }
  }
}
