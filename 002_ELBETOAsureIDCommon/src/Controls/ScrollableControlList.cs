/*
 * Scrollable DevExpress container that repositions its child controls whenever a child is added or
 * removed, or the container is resized. Children are placed in Controls order from the display
 * area's top-left corner. In vertical layout they fill a column downward and then wrap to a new
 * column. In horizontal layout they fill a row rightward and then wrap to a new row. A small
 * IDesigner implementation supplies one designer verb for the control.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common;
// http://www.codeproject.com/KB/winforms/FlowLayoutPanel.aspx
// http://www.codeproject.com/KB/miscctrl/scrollableControlList.aspx?display=Print

namespace ELBETO.AsureID.Common.Controls
{
  public partial class ScrollableControlList : XtraScrollableControl
  {
    /// <summary>
    /// The default is Orientation.Horizontal, the enum's zero value. Changing it does not move
    /// anything until the next add, remove or resize.
    /// </summary>
    private Orientation _layoutOrientation;

    public ScrollableControlList()
    {
      InitializeComponent();
      ControlAdded += ScrollableControlList_ControlAdded;
      ControlRemoved += ScrollableControlList_ControlRemoved;
      Resize += ScrollableControlList_Resize;
    }

    /// <summary>
    /// This constructor runs the parameterless one first, so the layout handlers are hooked before
    /// the control joins the container.
    /// </summary>
    public ScrollableControlList(IContainer container) : this()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      container.Add(this);
    }

    public Orientation LayoutOrientation
    {
      get { return _layoutOrientation; }
      set { _layoutOrientation = value; }
    }

    private void ScrollableControlList_ControlAdded(object sender, ControlEventArgs e)
    {
      UpdateControlPositions();
    }

    private void ScrollableControlList_ControlRemoved(object sender, ControlEventArgs e)
    {
      UpdateControlPositions();
    }

    private void ScrollableControlList_Resize(object sender, EventArgs e)
    {
      UpdateControlPositions();
    }

    /// <summary>
    /// DisplayRectangle moves with the scroll position, so positions are computed relative to the
    /// current scroll offset.
    /// </summary>
    private void UpdateControlPositions()
    {
      int c, r;

      c = DisplayRectangle.Left;
      r = DisplayRectangle.Top;
      if (LayoutOrientation == Orientation.Vertical)
      {
        foreach (Control ctl in Controls)
        {
          // Wrapping only happens once the column holds something, so a control taller than the
          // view still gets its own column. For example, with Top 0, Height 100 and controls 40
          // high, the tops are 0 and 40, and the third control's 80+40 exceeds 100, so it starts a
          // new column.
          if (r > DisplayRectangle.Top && r + ctl.Height > Height)
          {
            // The next column is offset by the width of the control that wraps, not by the widest
            // control in the column.
            c += ctl.Width;
            r = DisplayRectangle.Top;
          }
          ctl.Location = new Point(c, r);
          r += ctl.Height;
        }
      }
      else
      {
        foreach (Control ctl in Controls)
        {
          // Mirrors the vertical case. A row wraps when it is non-empty and the next control would
          // pass Width, and the new row is offset by the wrapping control's height.
          if (c > DisplayRectangle.Left && c + ctl.Width > Width)
          {
            c = DisplayRectangle.Left;
            r += ctl.Height;
          }
          ctl.Location = new Point(c, r);
          c += ctl.Width;
        }
      }
    }
  }

  /// <summary>
  /// Designer that stores the component passed to Initialize. Both its single verb and its default
  /// action run AddButtonToImageList.
  /// </summary>
  public class ScrollableControlListDesigner : System.ComponentModel.Design.IDesigner
  {
    System.Collections.Generic.List<Control> controls = new System.Collections.Generic.List<Control>(0);
    public ScrollableControlListDesigner()
    {

    }
    IComponent m_component;
    public System.ComponentModel.IComponent Component
    {
      get { return m_component; }
    }

    public void DoDefaultAction()
    {
      AddButtonToImageList(this, EventArgs.Empty);
    }

    public void Initialize(System.ComponentModel.IComponent component)
    {
      m_component = component;
    }

    public DesignerVerbCollection Verbs
    {
      get
      {
        DesignerVerbCollection verbs = new DesignerVerbCollection();
        DesignerVerb verb = new DesignerVerb("Add a button", new EventHandler(this.AddButtonToImageList));
        verbs.Add(verb);
        return verbs;
      }
    }

    public void Dispose()
    {
      // Disposes the component that was passed to Initialize.
      Component.Dispose();
    }

    #region IDesigner Members


    private void AddButtonToImageList(object sender, EventArgs e)
    {
      MessageBox.Show("Not yet implemented.");
    }

    #endregion
  }
}
