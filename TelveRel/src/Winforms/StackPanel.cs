/*
 * Stacks its visible child controls top to bottom through a custom layout engine, each no wider
 * than the client area. Assigning Controllers replaces all children with one Panel per controller,
 * and View exposes the first child if it is an IView. When auto-scroll is on and the stack is
 * taller than the client area, the layout runs a second pass that narrows every child by the
 * vertical scrollbar width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace TelveRel.Winforms
{
  public class StackPanel : System.Windows.Forms.Panel
  {
    private object[] _controllers;


    public StackPanel()
    {
      // Matches the DefaultValue(true) declared on the AutoScroll override.
      AutoScroll = true;
    }

    public object[] Controllers
    {
      get { return _controllers; }
      set
      {
        _controllers = value;
        OnControllerChanged();
      }
    }

    public IView View
    {
      // Null when there are no children or the first child is not an IView.
      get { return Controls.Cast<Control>().FirstOrDefault() as IView; }
    }


    private void OnControllerChanged()
    {
      // Existing children are removed even when the new array is null.
      Controls.Clear();


      if (_controllers == null)
        return;

      Controls.Clear();


      // Children are added in array order, which is also their top-to-bottom order.
      foreach (var controller in Controllers)
        AddViewPanel(controller);
    }

    private void AddViewPanel(object controller)
    {
      var panel = new Panel
                    {
                      Controller = controller,
                    };

      Controls.Add(panel);
    }

    [DefaultValue(true)]
    public new bool AutoScroll
    {
      get { return base.AutoScroll; }
      set { base.AutoScroll = value; }
    }

    public override LayoutEngine LayoutEngine
    {
      get { return StackLayout.Instance; }
    }

    private class StackLayout : LayoutEngine
    {
      internal static readonly StackLayout Instance;

      static StackLayout()
      {
        Instance = new StackLayout();
      }

      public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
      {
        var parent = container as StackPanel;
        if (parent == null)
          return false;

        // Mono's DisplayRectangle grows to the widest child, so the client size caps the widths.
        var displayRectangle = new Rectangle(parent.DisplayRectangle.Location, parent.ClientSize);
        // Each control is placed at its left and top margins from the cursor; the cursor then
        // returns to the left edge and moves down by the control's height plus bottom margin, so
        // margins of 3 and a height of 20 starting at Y 0 put the control at (3,3) and move the
        // cursor to Y 26.
        var point = displayRectangle.Location;


        // first loop to aplly default layout
        foreach (Control control in parent.Controls)
        {
          if (!control.Visible) continue;

          point.Offset(control.Margin.Left, control.Margin.Top);

          control.Location = point;
          control.Size = GetPreferedSizeForControl(control, displayRectangle.Size);

          point.X = displayRectangle.X;
          point.Y = point.Y + control.Height + control.Margin.Bottom;
        }

        // The second pass only resizes; positions from the first pass are kept.
        if (!parent.AutoScroll || point.Y <= displayRectangle.Height)
          return false;

        // second loop to set size depending on scrollbar size
        displayRectangle.Width -= SystemInformation.VerticalScrollBarWidth;

        foreach (Control control in parent.Controls)
        {
          if (!control.Visible)
            continue;

          control.Size = GetPreferedSizeForControl(control, displayRectangle.Size);
        }

        // Returning false tells the parent not to lay itself out again.
        return false;
      }

      private static Size GetPreferedSizeForControl(Control control, Size preferedSize)
      {
        // A nonempty preferred size is capped to the available size in each dimension.
        var proposedSize = control.GetPreferredSize(preferedSize);
        if (!proposedSize.IsEmpty)
          return CreateMinSize(proposedSize, preferedSize);


        if (!control.MinimumSize.IsEmpty)
          return CreateMinSize(control.MinimumSize, preferedSize);

        // Fallback when neither preferred nor minimum size is set: the available width minus
        // horizontal margins and a height of 80, so 200 wide with margins of 3 gives 194 by 80,
        // with the height still capped to the available height.
        var defaultSize =
          new Size
            {
              Width = preferedSize.Width - control.Margin.Left - control.Margin.Right,
              Height = 80,
            };

        return CreateMinSize(preferedSize, defaultSize);
      }

      private static Size CreateMinSize(Size size1, Size size2)
      {
        return new Size
                 {
                   Width = Math.Min(size1.Width, size2.Width),
                   Height = Math.Min(size1.Height, size2.Height),
                 };
      }
    }

    protected override void OnClick(EventArgs e)
    {
      // Clicking empty space gives the panel focus before Click is raised.
      Focus();

      base.OnClick(e);
    }
  }
}
