/*
 * Lets a button be pressed by a keyboard shortcut through a DevExpress BarManager. When the handle
 * is created, the button registers a BarButtonItem that carries the shortcut, and clicks on that
 * item are forwarded to the button's own Click. Manager and Shortcut must both be set before the
 * handle exists, because later changes register nothing.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
  public class MySimpleButton : SimpleButton
  {
    BarManager manager;
    Keys shortcut;

    #region Constructors and Properties
    public MySimpleButton()
    {

    }

    public BarManager Manager
    {
      get { return manager; }
      set { manager = value; }
    }

    public Keys Shortcut
    {
      get { return shortcut; }
      set { shortcut = value; }
    }
    #endregion

    #region Handlers

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      // return if  we dont want to create a shortcut to this object
      if (manager == null || shortcut == Keys.None) return;

      // Each handle creation adds another item named from the button's Name. An index of -1 is
      // passed where the constructor's third argument goes.
      int ind = manager.Items.Add(new BarButtonItem(manager, "bbi_" + this.Name, -1, new BarShortcut(Shortcut)));
      manager.Items[ind].ItemClick += new ItemClickEventHandler(OnBarButtonItemItemClick);
    }

    private void OnBarButtonItemItemClick(object sender, ItemClickEventArgs e)
    {
      // A disabled or hidden button ignores its shortcut, just as it would ignore a mouse click.
      if (!Enabled || !Visible) return;
      OnClick(EventArgs.Empty);
    }
    #endregion
  }
}
