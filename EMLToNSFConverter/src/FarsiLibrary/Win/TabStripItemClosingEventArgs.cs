/*
 * Event data raised before a tab strip item closes, carrying that item and a cancel flag. The flag
 * starts false, so a handler that leaves it alone does not ask to cancel. Both properties have
 * setters, so a handler can set Cancel or even replace Item, and the raiser reads back whatever
 * values are left.
 */
using System;

namespace FarsiLibrary.Win
{
  /// <summary>
  /// Gives the <see cref="FATabStripItem"/> that has to be closed and gives
  /// an opportunity to test if that <seealso cref="FATabStripItem"/> should
  /// close or not.
  /// </summary>
  public class TabStripItemClosingEventArgs : EventArgs
  {
    /// <summary>
    /// Backing field for Cancel; the constructor sets it to false.
    /// </summary>
    private bool isCancelled;
    private FATabStripItem closingItem;

    /// <summary>
    /// Gets and sets whether th closing operation should be cancelled or not.
    /// </summary>
    public bool Cancel
    {
      get
      {
        return isCancelled;
      }
      set
      {
        isCancelled = value;
      }
    }

    /// <summary>
    /// Gives the <see cref="FATabStripItem"/> that has to be closed.
    /// </summary>
    public FATabStripItem Item
    {
      get
      {
        return closingItem;
      }
      set
      {
        closingItem = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FarsiLibrary.Win.TabStripItemClosingEventArgs"/> class.
    /// </summary>
    /// <param name="item">closing <see cref="FATabStripItem"/>.</param>
    public TabStripItemClosingEventArgs(FATabStripItem item)
    {
      // Starts uncancelled so that only a handler setting Cancel changes the result; the item is
      // stored without a null check.
      isCancelled = false;
      closingItem = item;
    }
  }
}
