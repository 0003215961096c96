/*
 * Builds a font picker from a DevExpress popup edit whose dropdown is an owner-drawn list of font
 * names, each drawn in its own typeface. The list is filled from the installed font families, or
 * replaced by a caller's list, the first time a font is set or when the control loads. Assigning
 * SelectedFont updates the edit's font and text and raises SelectedFontChanged. Clicking a list
 * item closes the popup and goes through the same setter. Fonts that cannot be built in Regular
 * style fall back to the styles their family offers, or to the template default font name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using ELBETO.AsureID.Template.Objects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
  public class FontSelectComboBox : XtraUserControl
  {
    /// <summary>
    /// Holds the font names as strings, which FontList casts back. It is created in the constructor
    /// but only placed inside the popup when the control loads.
    /// </summary>
    private ListBoxControl _fontListBox;

    public FontSelectComboBox()
    {
      this.InitializeComponent();
      this._fontListBox = new ListBoxControl();
      this._fontListBox.Dock = DockStyle.Fill;
      this._fontListBox.DrawItem += new ListBoxDrawItemEventHandler(this.fontListBox_DrawItem);
      this._fontListBox.Click += new EventHandler(this.fontListBox_Click);
      this._fontListBox.HotTrackItems = true;
      this._fontListBox.HighlightedItemStyle = HighlightStyle.Skinned;
      this._fontListBox.HotTrackSelectMode = HotTrackSelectMode.SelectItemOnHotTrackEx;
    }

    /// <summary>
    /// The getter reads the list box's Text. The setter ignores any name not in the list, so an
    /// unknown name leaves the edit unchanged and raises no event.
    /// </summary>
    public string SelectedFont
    {
      get { return _fontListBox.Text; }
      set
      {
        // Fills the list on first use, so a font can be assigned before the control has loaded.
        if ((_fontListBox.Items.Count == 0))
        {
          this.LoadWindowsFonts();
        }
        if (_fontListBox.Items.Contains(value))
        {
          try
          {
            // GDI+ throws here when the family has no Regular style, which leads to the style
            // fallback below.
            this.popupContainerEdit1.Font = new System.Drawing.Font(value, (float)10);
          }
          catch (Exception)
          {
            FontStyle fstyle = FontStyle.Regular;
            string newFontName = value;
            try
            {
              // GetSupportedFontStyles throws if the family itself cannot be created; the default
              // font name is then used in Regular style.
              fstyle = this.GetSupportedFontStyles(newFontName);
            }
            catch
            {
              newFontName = TemplateObjectText.DEFAULT_FONT_NAME;
            }

            this.popupContainerEdit1.Font = new System.Drawing.Font(newFontName, (float)10, fstyle);
          }
          // The list selection is only moved when something is already selected and it names a
          // different font.
          if (((this._fontListBox.SelectedItem != null) && ((this._fontListBox.SelectedItem as string) != value)))
          {
            this._fontListBox.SelectedItem = value;
          }
          // The event fires only when the displayed text actually changes, so assigning the
          // current font again is silent.
          if ((this.popupContainerEdit1.Text != value))
          {
            this.popupContainerEdit1.Text = value;
            if ((this.SelectedFontChanged != null))
            {
              SelectedFontChanged(this, System.EventArgs.Empty);
            }
          }
        }
      }
    }

    public IList<string> FontList
    {
      get
      {
        // Returns a new list, so changing it does not alter the dropdown.
        List<string> fonts = new List<string>(_fontListBox.Items.Count);
        foreach (string s in _fontListBox.Items)
        {
          fonts.Add(s);
        }
        return fonts;
      }
    }

    /// <summary>
    /// With an empty list, the items are cleared, so assigning String.Empty makes the setter see
    /// zero items and reload the installed fonts.
    /// </summary>
    public void OverrideWindowsFonts(IList<string> overrideFontNames)
    {
      _fontListBox.Items.Clear();
      if (overrideFontNames.Count > 0)
      {
        foreach (string n in overrideFontNames)
        {
          _fontListBox.Items.Add(n);
        }
        this.SelectedFont = overrideFontNames[0];
      }
      else
      {
        this.SelectedFont = String.Empty;
      }
    }

    public void LoadWindowsFonts()
    {
      _fontListBox.Items.Clear();
      foreach (System.Drawing.FontFamily family in System.Drawing.FontFamily.Families)
      {
        _fontListBox.Items.Add(family.Name);
      }

      // Prefers the template default font, and otherwise takes the first installed family.
      if (_fontListBox.Items.Contains(TemplateObjectText.DEFAULT_FONT_NAME))
      {
        this.SelectedFont = TemplateObjectText.DEFAULT_FONT_NAME;
      }
      else if (_fontListBox.Items.Count > 0)
      {
        this.SelectedFont = _fontListBox.Items[0] as string;
      }
      else
      {
        this.SelectedFont = String.Empty;
      }

    }

    public event EventHandler SelectedFontChanged;

    private void DrawItemCell(Graphics g, Rectangle cellBounds, System.Drawing.Brush bgBrush, System.Drawing.Brush textBrush,
      string fontName, string text)
    {
      try
      {
        using (Font font = new Font(fontName, (float)10))
        {
          g.FillRectangle(bgBrush, cellBounds);
          g.DrawString(text, font, textBrush, cellBounds);
        }
      }
      catch (Exception)
      {
        FontStyle fstyle = FontStyle.Regular;
        string newFontName = fontName;
        try
        {
          fstyle = this.GetSupportedFontStyles(newFontName);
        }
        catch
        {
          newFontName = TemplateObjectText.DEFAULT_FONT_NAME;
        }

        using (Font font = new Font(newFontName, (float)10, fstyle))
        {
          g.FillRectangle(bgBrush, cellBounds);
          g.DrawString(text, font, textBrush, cellBounds);
        }
      }
    }

    /// <summary>
    /// Returns Regular whenever the family supports it. Otherwise it ORs together the other
    /// available styles onto Regular, which is zero. For example, a family offering only Bold and
    /// Italic yields Bold | Italic.
    /// </summary>
    private FontStyle GetSupportedFontStyles(string fontName)
    {
      FontStyle rval = FontStyle.Regular;
      using (FontFamily family = new FontFamily(fontName))
      {
        if ((!family.IsStyleAvailable(FontStyle.Regular)))
        {
          if ((family.IsStyleAvailable(FontStyle.Bold)))
          {
            rval |= FontStyle.Bold;
          }
          if ((family.IsStyleAvailable(FontStyle.Italic)))
          {
            rval |= FontStyle.Italic;
          }
          if ((family.IsStyleAvailable(FontStyle.Underline)))
          {
            rval |= FontStyle.Underline;
          }
          if ((family.IsStyleAvailable(FontStyle.Strikeout)))
          {
            rval |= FontStyle.Strikeout;
          }
        }
      }
      return rval;
    }

    private void FontSelectComboBox_Load(object sender, System.EventArgs e)
    {
      PopupContainerControl popupContainerControl1 = new PopupContainerControl();
      // The popup width is copied once at load, so later resizing of the edit does not change it.
      popupContainerControl1.Width = this.popupContainerEdit1.Width;
      popupContainerControl1.Height = 175;
      popupContainerControl1.Controls.Add(this._fontListBox);
      popupContainerControl1.FireScrollEventOnMouseWheel = true;
      popupContainerControl1.BorderStyle = BorderStyles.Simple;
      this.popupContainerEdit1.Properties.PopupControl = popupContainerControl1;
      this.popupContainerEdit1.Properties.ShowPopupCloseButton = false;
      this.popupContainerEdit1.Properties.PopupSizeable = false;
      // Covers the case where no font was assigned before the control loaded.
      if ((_fontListBox.Items.Count == 0))
      {
        this.LoadWindowsFonts();
      }
    }

    private void fontListBox_Click(object sender, System.EventArgs e)
    {
     // Closes the popup before assigning the font, so the selection change happens with the
     // dropdown already gone.
     this.popupContainerEdit1.ClosePopup();
      this.SelectedFont = (sender as ListBoxControl).SelectedItem.ToString();
    }

    private void fontListBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
    {
      // Marks the item handled so the list box skips its default drawing. Hot-tracked or selected
      // rows are painted white on blue; other rows use the appearance brushes.
      e.Handled = true;
      if (((e.State & DrawItemState.HotLight) != 0)
          || ((e.State & DrawItemState.Selected) != 0))
      {
        this.DrawItemCell(e.Graphics, e.Bounds, Brushes.Blue, Brushes.White, e.Item.ToString(), e.Item.ToString());
      }
      else
      {
        this.DrawItemCell(e.Graphics, e.Bounds, e.Appearance.GetBackBrush(e.Cache), e.Appearance.GetForeBrush(e.Cache), e.Item.ToString(), e.Item.ToString());
      }
    }

    #region Code from Visual Studio

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Dock = System.Windows.Forms.DockStyle.Top;
            this.popupContainerEdit1.Location = new System.Drawing.Point(0, 0);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Size = new System.Drawing.Size(264, 20);
            this.popupContainerEdit1.TabIndex = 0;
            // 
            // FontSelectComboBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerEdit1);
            this.Name = "FontSelectComboBox";
            this.Size = new System.Drawing.Size(264, 23);
            this.Load += new System.EventHandler(this.FontSelectComboBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components = null;
    private PopupContainerEdit popupContainerEdit1;
    #endregion

    #endregion
  }
}
