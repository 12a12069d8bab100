/*
 * Paints a tab's close button as a black cross inside its bounds, with an optional highlight fill
 * and border taken from the colour table of the renderer given at construction. Callers set the
 * bounds and the highlight flag before each DrawCloseButton call. Bounds start empty, so drawing
 * before SetBounds produces lines with inverted coordinates near the origin.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TabStripRendering
{
  internal class TabCloseButtonRenderer
  {
    private Rectangle bounds;
    private bool isHot;
    private ToolStripProfessionalRenderer renderer;

    /// <summary>
    /// Returns the flag that DrawCloseButton uses to turn the highlight on, so true means the
    /// highlight is drawn.
    /// </summary>
    public bool IsHot()
    {
      return isHot;
    }

    public void SetHot(bool value)
    {
      isHot = value;
    }

    public Rectangle GetBounds()
    {
      return bounds;
    }

    public void SetBounds(Rectangle value)
    {
      bounds = value;
    }

    internal TabCloseButtonRenderer(ToolStripProfessionalRenderer renderer)
    {
      bounds = Rectangle.Empty;
      isHot = false;
      this.renderer = renderer;
    }

    public void DrawCloseButton(Graphics graphics)
    {
      if (isHot)
      {
        Color buttonSelectedHighlight = renderer.ColorTable.ButtonSelectedHighlight;
        using (SolidBrush brush = new SolidBrush(buttonSelectedHighlight))
          graphics.FillRectangle(brush, bounds);
        // Rectangle is a struct, so shrinking this copy leaves the stored bounds unchanged.
        Rectangle borderRect = bounds;
        // DrawRectangle covers width plus one by height plus one pixels, so shrinking by one keeps
        // the border inside the filled area.
        borderRect.Width -= 1;
        borderRect.Height -= 1;
        graphics.DrawRectangle(SystemPens.Highlight, borderRect);
      }
      // Disposed in the finally block even if a DrawLine call throws.
      Pen pen = new Pen(Color.Black, 1.6f);
      try
      {
        // For bounds (0,0,16,16) this draws from (3,3) to (11,12), and the next line draws from
        // (11,3) to (3,12), forming the cross.
        graphics.DrawLine(pen, bounds.Left + 3, bounds.Top + 3, bounds.Right - 5, bounds.Bottom - 4);
        graphics.DrawLine(pen, bounds.Right - 5, bounds.Top + 3, bounds.Left + 3, bounds.Bottom - 4);
      }
      finally
      {
        if (pen != null)
          pen.Dispose();
      }
    }
  }
}
