/*
 * Event data that reports which tab strip item changed and what kind of change happened. Both
 * values are fixed by the constructor, since neither property has a setter, so every handler of
 * one event sees the same item and change type.
 */
using System;

namespace FarsiLibrary.Win
{
  /// <summary>
  /// Gives information about what <see cref="FATabStripItem"/> and
  /// what type of operation has happened as the result of an event.
  /// </summary>
  public class TabStripItemChangedEventArgs : EventArgs
  {
    private FATabStripItem changedItem;
    private FATabStripItemChangeTypes changeType;

    /// <summary>
    /// Gets the type of change.
    /// </summary>
    /// <value>The type of the change.</value>
    public FATabStripItemChangeTypes ChangeType
    {
      get
      {
        return changeType;
      }
    }

    /// <summary>
    /// Gets <see cref="FATabStripItem"/>
    /// </summary>
    public FATabStripItem Item
    {
      get
      {
        return changedItem;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FarsiLibrary.Win.TabStripItemChangedEventArgs"/> class.
    /// </summary>
    /// <param name="item"><see cref="FATabStripItem"/>.</param>
    /// <param name="type">change type.</param>
    public TabStripItemChangedEventArgs(FATabStripItem item, FATabStripItemChangeTypes type)
    {
      // Both values are stored exactly as given, with no null or range check, so Item can be null
      // if the raiser passes null.
      changeType = type;
      changedItem = item;
    }
  }
}
