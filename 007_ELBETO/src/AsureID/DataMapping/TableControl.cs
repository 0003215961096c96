/*
 * Shows one database table as a box with a title bar, a list of its columns, and icon buttons and
 * a popup menu that hide, restore or rename columns. All columns are kept in the private column
 * list, and each change to that list or to a column's display state is followed by BuildListView,
 * which repopulates the list box. Dragging the title does not move the box; it raises move events,
 * and the host repositions the box. Dragging the lower-right corner resizes the box directly and
 * raises TableResized. CalcLinkLocation gives the screen point where a join line should meet a
 * field's row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
namespace ELBETO.AsureID.DataMapping
{
    public class TableControl : DevExpress.XtraEditors.XtraUserControl
    { 
       
        #region Fields
        private string _tableName;
        private ELBETO.AsureID.CardData.DataSource _dataSource;

        /// <summary>
        /// Header background when not selected; PaintTitleBackground applies it to the title and
        /// all three icon boxes.
        /// </summary>
        private Color DEFAULT_COLOR = SystemColors.GradientActiveCaption;
        private Color SELECTED_COLOR = Color.LawnGreen;

        /// <summary>
        /// Holds every column, hidden ones included; the list box shows only the displayed subset,
        /// so list indexes and indexes in this list can differ.
        /// </summary>
        private List<ColumnFieldInfo> _columns = new List<ColumnFieldInfo>();
        private bool _isSelected;
        /// <summary>
        /// True from a mouse-down in the resize corner until the next mouse-up; while it is set,
        /// mouse moves change Size.
        /// </summary>
        private bool _resizingControl;
        /// <summary>
        /// Previous mouse position in client coordinates; each move's size change is the difference
        /// from this point.
        /// </summary>
        private Point _lastLocation;

        /// <summary>
        /// Set while the add-back panel is open or a rename is in progress; BeforePopup then
        /// disables every menu item.
        /// </summary>
        private bool _disableContextMenu;
        private BarButtonItem _itemRemove;
        private BarButtonItem _itemRename;
        private BarButtonItem _itemAddBack;
        
        /// <summary>
        /// Overlay text box placed over the selected row during a rename and hidden the rest of the
        /// time.
        /// </summary>
        private TextEdit _editField;

        private System.ComponentModel.IContainer components;
        private Label lblTitle;
        private ListBoxEx listFields;
        private PopupMenu FieldPopupMenu;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private System.Windows.Forms.PictureBox pictureBoxAddBack;
        private System.Windows.Forms.PictureBox pictureBoxRemove;
        private System.Windows.Forms.PictureBox pictureBoxRename;

        public event EventHandler<MoveTableEventArgs> StartTableMove;
        public event EventHandler<MoveTableEventArgs> StopTableMove;
        public event EventHandler<MoveTableEventArgs> TableMoved;
        public event ScrollEventHandler Scrolled;
        public event EventHandler TableResized;
        
        private void OnStartTableMove(MoveTableEventArgs e) {
            if (StartTableMove != null)
                StartTableMove(this, e);
        }
        private void OnStopTableMove(MoveTableEventArgs e) {
            if (StopTableMove != null)
                StopTableMove(this, e);
        }
        private void OnTableMoved(MoveTableEventArgs e) {
            if (TableMoved != null)
                TableMoved(this, e);
        }
        private void OnScrolled(ScrollEventArgs e) {
            if (Scrolled != null)
                Scrolled(this, e);
        }
        private void OnTableResized() {
            if (TableResized != null)
                TableResized(this, new EventArgs());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Contains the Display Name
        /// </summary>
        public string TableName {
            get { return _tableName; }
            // Also writes the label, so the header always shows the current name.
            set { _tableName = lblTitle.Text = value; }
        }

        /// <summary>
        /// Returns the first key column's name if one exists, else null
        /// </summary>
        public string KeyColumnName { 
            // Checks hidden columns as well and matches on Name, not on the displayed alias.
            get {
                foreach (ColumnFieldInfo col in _columns) {
                    if (col.IsKeyColumn) return col.Name;
                }
                return null;
            } 
        }

        public bool HasSelectedItem {
            get { return listFields.SelectedItems.Count > 0; }
        }

        public string SelectedField { 
            // Callers should check HasSelectedItem first, because with no selection the cast
            // yields null and reading Name fails.
            get { return ((ColumnFieldInfo)listFields.SelectedItem).Name; } 
        }

        public ELBETO.AsureID.CardData.DataSource DataSource
        { 
            get{return _dataSource;}
            set{ _dataSource = value;}
        }

        public bool IsSelected {
            get { return _isSelected; }
            set {
                _isSelected = value;
                // Repaints at once so the header color follows the flag.
                PaintTitleBackground();
            }
        }

        public bool IsEditing { get; set; }

        public ReadOnlyCollection<ColumnFieldInfo> Columns {
            // Wraps the live list instead of copying it, so later AddField calls show through, but
            // callers cannot add or remove entries.
            get { return new ReadOnlyCollection<ColumnFieldInfo>(_columns); }
        }
        #endregion

        public TableControl()
        {
            // Must run first, because listFields, barManager1 and the popup menu are created
            // inside it.
            InitializeComponent();
            listFields.Scrolled += new ScrollEventHandler(listFields_Scrolled);
            listFields.Icon = Properties.Resources.Key;
            // Create Popup Menu
            _itemRemove = new BarButtonItem(barManager1, Properties.Resources.PopupRemove);
            _itemRename = new BarButtonItem(barManager1, Properties.Resources.PopupRename);
            _itemAddBack = new BarButtonItem(barManager1, Properties.Resources.PopupAddBack);

            this._itemRemove.ItemClick += new ItemClickEventHandler(this.itemRemove_ItemClick);
            this._itemRename.ItemClick += new ItemClickEventHandler(this.itemRename_ItemClick);
            this._itemAddBack.ItemClick += new ItemClickEventHandler(this.itemAddBack_ItemClick);

            FieldPopupMenu.ItemLinks.AddRange(new BarItem[]{_itemRemove, _itemRename, _itemAddBack});
            this.FieldPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.FieldPopupMenu_BeforePopup);
            // Right-clicking the list box shows this menu, and BeforePopup sets which items are
            // enabled each time it opens.
            barManager1.SetPopupContextMenu(listFields, FieldPopupMenu);

            _editField = new TextEdit();
            _editField.Visible = false;
            _editField.Font = listFields.Font;
            _editField.KeyDown += new KeyEventHandler(_editField_KeyDown);
            // Added to this control's own Controls so it can be placed in the same coordinates as
            // listFields.
            this.Controls.Add(_editField);

            // Set tooltips
            System.Windows.Forms.ToolTip ToolTip1 = new ToolTip();
            System.Windows.Forms.ToolTip ToolTip2 = new ToolTip();
            System.Windows.Forms.ToolTip ToolTip3 = new ToolTip();
            // The tooltips reuse the popup captions, so each icon button and its menu item share a
            // label.
            ToolTip1.SetToolTip(this.pictureBoxAddBack, Properties.Resources.PopupAddBack);
            ToolTip2.SetToolTip(this.pictureBoxRemove, Properties.Resources.PopupRemove);
            ToolTip3.SetToolTip(this.pictureBoxRename, Properties.Resources.PopupRename);
        }

        #region Public Methods

        public void AddField(ColumnFieldInfo Column)
        {
            // Duplicates are not rejected here; ContainsColumnName lets callers check first.
            _columns.Add(Column);
            BuildListView();
        }

        /// <summary>
        /// Determines whether the list of columns contains the specified column name
        /// </summary>
        /// <returns>
        /// true if the column list contains the specified name; otherwise, false.
        /// </returns>
        public bool ContainsColumnName(string ColName) {
            // Exact, case-sensitive match on Name, including hidden columns.
            foreach (ColumnFieldInfo col in _columns) {
                if (col.Name == ColName) return true;
            }
            return false;
        }

        public void DeselectAll() {
            listFields.SelectedItems.Clear();
        }

        /// <summary>
        /// Calculate Link start/end location
        /// </summary>
        public Point CalcLinkLocation(string FieldName, bool RightSide) {
            // The x value is the right or left edge of the list, so a join leaves one table on its
            // right side and enters the other on its left.
            int x = RightSide ? listFields.Location.X + listFields.Width : listFields.Location.X;
            int y = listFields.Location.Y;
            // Adding 0.5 aims at the middle of the row. A hidden column is not in Items, so
            // IndexOf gives -1 and the point falls above the list, where the clamp below pins it
            // to the top edge.
            float itemIndex = 0.5f + listFields.Items.IndexOf(ColumnByName(FieldName));
            // VerticalScollPosition is counted in rows here. Example: list at Y=30, ItemHeight 16,
            // field at index 2, scroll 0: (2.5-0)*16=40, y=70; with scroll 3, (2.5-3)*16=-8, y=22,
            // clamped to 30.
            y += (int)((itemIndex - listFields.VerticalScollPosition) * listFields.ItemHeight);
            // confine location to list region
            y = Math.Min(listFields.Location.Y + listFields.Height, y);
            y = Math.Max(listFields.Location.Y, y);
            // The result is in screen coordinates, so a caller can map it into any surface's
            // client coordinates.
            return this.PointToScreen(new Point(x, y));
        }
        #endregion

        #region Event Handlers

        private void listFields_MouseClick(object sender, MouseEventArgs e)
        {
            // deselect all if clicked below list items
            if (e.Y > listFields.ItemHeight * listFields.Items.Count)
                listFields.SelectedItems.Clear();
        }

        private void lblTitle_MouseDown(object sender, MouseEventArgs e) {
            // Clears the field selection when a title drag begins.
            listFields.SelectedItems.Clear();
            MoveTableEventArgs eMove = new MoveTableEventArgs(this);
            OnStartTableMove(eMove);
        }
        private void lblTitle_MouseUp(object sender, MouseEventArgs e) {
            MoveTableEventArgs eMove = new MoveTableEventArgs(this);
            OnStopTableMove(eMove);
        }
        private void lblTitle_MouseMove(object sender, MouseEventArgs e) {
            // Sent in screen coordinates, so the host does not depend on where this control sits.
            Point MoveLoc = this.PointToScreen(e.Location);
            MoveTableEventArgs eLoc = new MoveTableEventArgs(this, MoveLoc);
            OnTableMoved(eLoc);
        }
        private void listFields_Scrolled(object sender, ScrollEventArgs e)
        {
            OnScrolled(e);
        }
        #endregion

        #region Member Methods
        private void BuildListView()
        {
            listFields.SuspendLayout();
            listFields.Items.Clear();
            // Reset to -1 so no row gets the key icon when no displayed key column exists; with
            // several key columns the last displayed one wins.
            listFields.IconIndex = -1;
            foreach (ColumnFieldInfo col in _columns)
            {
                // Skips hidden columns and columns whose display text (alias, else name) is null
                // or empty.
                if (col.IsDisplayed && !string.IsNullOrEmpty(col.ToString()))
                {
                    int idx = listFields.Items.Add(col);
                    if (col.IsKeyColumn)
                        listFields.IconIndex = idx;
                }
            }
            listFields.ResumeLayout();
        }

        /// <summary>
        /// Returns the first column whose Name matches, or null when there is none.
        /// </summary>
        private ColumnFieldInfo ColumnByName(string ColumnName) {
            foreach (ColumnFieldInfo col in _columns) {
                if (col.Name == ColumnName) return col;
            }
            return null;
        }

        private void PaintTitleBackground() {
            if (_isSelected) {
                lblTitle.BackColor = pictureBoxAddBack.BackColor = pictureBoxRemove.BackColor = pictureBoxRename.BackColor = SELECTED_COLOR;
            }
            else {
                lblTitle.BackColor = pictureBoxAddBack.BackColor = pictureBoxRemove.BackColor = pictureBoxRename.BackColor = DEFAULT_COLOR;
            }
        }
        #endregion

        #region Resizing Code

        private void TableControl_MouseMove(object sender, MouseEventArgs e) {
            // The resize cursor stays on during a drag even when the pointer runs outside the
            // corner zone.
            if (InResizingRegion(e.Location) || _resizingControl)
                this.Cursor = Cursors.SizeNWSE;
            else
                this.Cursor = Cursors.Default;

            if (_resizingControl) {
                // Example: size 127x168, last point (120,165), current (130,170) gives 137x173;
                // MinimumSize 127x127 is the lower limit.
                this.Size = new Size(this.Size.Width + e.X - _lastLocation.X, this.Size.Height + e.Y - _lastLocation.Y);
                OnTableResized();
            }
            // Updated on every move, not only while resizing, so the first drag step is measured
            // from the last point seen.
            _lastLocation = e.Location;
        }

        private void TableControl_MouseLeave(object sender, EventArgs e) {
            if (!_resizingControl)
                this.Cursor = Cursors.Default;
        }

        private void TableControl_MouseDown(object sender, MouseEventArgs e) {
            if (InResizingRegion(e.Location))
                _resizingControl = true;
        }

        private void TableControl_MouseUp(object sender, MouseEventArgs e) {
            _resizingControl = false;
        }

        private bool InResizingRegion(Point Location) {
            // The corner zone is the rightmost 10 pixels by the bottom 7; at the default 127x168
            // that is X 118..127 and Y 162..168.
            if (Location.X > Width - 10 && Location.X <= Width && Location.Y > Height - 7 && Location.Y <= Height)
                return true;
            else
                return false;
        }
        #endregion

        #region PopupMenu Event Handlers

        private void FieldPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Remove and Rename need at least one selected field; Add Back stays available unless
            // the whole menu is disabled.
            bool enabled = (listFields.SelectedItems.Count > 0);

            if (this._disableContextMenu)
                this._itemRemove.Enabled = this._itemRename.Enabled = this._itemAddBack.Enabled = false;
            else {
                this._itemRemove.Enabled = this._itemRename.Enabled = enabled;
                this._itemAddBack.Enabled = true;
            }
        }

        #region RemoveFieldClick
        private void pictureBoxRemove_Click(object sender, EventArgs e){
            RemoveItem();
        }
        private void itemRemove_ItemClick(object sender, ItemClickEventArgs e){
            RemoveItem();
        }
        private void RemoveItem()
        {
            // Columns are hidden, not deleted, so AddBack can restore them. The rebuild comes
            // after the loop because it clears the list box that SelectedItems belongs to.
            foreach (ColumnFieldInfo col in listFields.SelectedItems)
                col.IsDisplayed = false;
            BuildListView();
            // Rows shift after hiding, so the host is told to redraw anything tied to row
            // positions.
            OnTableResized();
        }
        #endregion

        #region AddBackField
        private void pictureBoxAddBack_Click(object sender, EventArgs e){
            AddBack();
        }
        private void itemAddBack_ItemClick(object sender, ItemClickEventArgs e){
            AddBack();
        }
        private void AddBack()
        {
            // The menu stays disabled until the panel is disposed and cntrl_Disposed re-enables
            // it.
            this._disableContextMenu = true;
            List<ColumnFieldInfo> undisplayedCols = new List<ColumnFieldInfo>();
            foreach (ColumnFieldInfo col in _columns) {
                if (!col.IsDisplayed)
                    undisplayedCols.Add(col);
            }
            // The list holds the same column objects, not copies, so changes made to them appear
            // in the rebuild in cntrl_Disposed.
            FieldsToAddBackControl cntrl = new FieldsToAddBackControl(undisplayedCols);
            cntrl.Disposed += new EventHandler(cntrl_Disposed);
            // Positioned in the parent's coordinates over this table, so this control must already
            // have a parent.
            cntrl.Location = this.Location;
            this.Parent.Controls.Add(cntrl);
            cntrl.BringToFront();
            cntrl.Show();
        }
        private void cntrl_Disposed(object sender, EventArgs e) {
            BuildListView();
            this._disableContextMenu = false;
        }
        #endregion

        #region RenameField
        private void pictureBoxRename_Click(object sender, EventArgs e){
            RenameItem();
        }
        private void itemRename_ItemClick(object sender, ItemClickEventArgs e){
            RenameItem();
        }
        private void listFields_MouseDoubleClick(object sender, MouseEventArgs e){
            RenameItem();
        }
        private void RenameItem(){
            if (listFields.SelectedItems.Count > 0){
                this.IsEditing = true;
                this._disableContextMenu = true;
                this._editField.Width = this.listFields.Width;
                // Starts from the current display text, which is the alias or, when that is empty,
                // the name.
                this._editField.Text = ((ColumnFieldInfo)listFields.SelectedItems[0]).ToString();
                // Example: list at Y=30, ItemHeight 16, selected index 4, scroll 2:
                // 30+16*(4-2)=62. The clamps keep the whole box inside the list when the row is
                // scrolled out of view.
                int y = listFields.Location.Y + listFields.ItemHeight * (listFields.Items.IndexOf(listFields.SelectedItems[0]) - listFields.VerticalScollPosition);
                y = Math.Max(y, listFields.Location.Y);
                y = Math.Min(y, listFields.Location.Y + listFields.Height - _editField.Height);
                this._editField.Location = new Point(this.listFields.Location.X, y);
                this._editField.Show();
                this._editField.BringToFront();
                this._editField.Focus();
                // Subscribed on each rename and removed in DoneEditing, so clicking elsewhere
                // commits the text; the removal works because delegates compare equal by target
                // and method.
                this._editField.LostFocus += new EventHandler(_editField_LostFocus);
            }
        }
        private void _editField_LostFocus(object sender, EventArgs e) {
            DoneEditing();
        }
        private void _editField_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) DoneEditing();
        }
        /// <summary>
        /// Public so the host can commit a pending rename. Removing the focus handler first keeps
        /// the Hide below, which can move focus away, from running this method a second time.
        /// </summary>
        public void DoneEditing()
        {
            _editField.LostFocus -= new EventHandler(_editField_LostFocus);
            // An empty entry clears the alias, so ToString falls back to Name; if the selection is
            // gone, the text is discarded.
            if (listFields.SelectedItems.Count > 0){
                ((ColumnFieldInfo)listFields.SelectedItems[0]).Alias = _editField.Text;
            }
            _editField.Hide();
            this.BuildListView();
            this._disableContextMenu = false;
            this.IsEditing = false;
        }
        #endregion

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new System.Windows.Forms.Label();
            this.listFields = new ListBoxEx();
            this.FieldPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.pictureBoxAddBack = new System.Windows.Forms.PictureBox();
            this.pictureBoxRemove = new System.Windows.Forms.PictureBox();
            this.pictureBoxRename = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.FieldPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddBack)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRename)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(127, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Table";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblTitle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblTitle_MouseMove);
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblTitle_MouseDown);
            this.lblTitle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblTitle_MouseUp);
            // 
            // listFields
            // 
            this.listFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listFields.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listFields.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listFields.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listFields.FormattingEnabled = true;
            this.listFields.Icon = null;
            this.listFields.IconIndex = 0;
            this.listFields.ItemHeight = 16;
            this.listFields.Location = new System.Drawing.Point(0, 30);
            this.listFields.Name = "listFields";
            this.listFields.Size = new System.Drawing.Size(127, 128);
            this.listFields.TabIndex = 1;
            this.listFields.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listFields_MouseDoubleClick);
            this.listFields.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listFields_MouseClick);
            // 
            // FieldPopupMenu
            // 
            this.FieldPopupMenu.Manager = this.barManager1;
            this.FieldPopupMenu.Name = "FieldPopupMenu";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // pictureBoxAddBack
            // 
            this.pictureBoxAddBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxAddBack.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pictureBoxAddBack.Image = Properties.Resources.Add;
            this.pictureBoxAddBack.Location = new System.Drawing.Point(111, 0);
            this.pictureBoxAddBack.Name = "pictureBoxAddBack";
            this.pictureBoxAddBack.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxAddBack.TabIndex = 4;
            this.pictureBoxAddBack.TabStop = false;
            this.pictureBoxAddBack.Click += new System.EventHandler(this.pictureBoxAddBack_Click);
            // 
            // pictureBoxRemove
            // 
            this.pictureBoxRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxRemove.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pictureBoxRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxRemove.Image = Properties.Resources.Delete;
            this.pictureBoxRemove.Location = new System.Drawing.Point(79, 0);
            this.pictureBoxRemove.Name = "pictureBoxRemove";
            this.pictureBoxRemove.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxRemove.TabIndex = 5;
            this.pictureBoxRemove.TabStop = false;
            this.pictureBoxRemove.Click += new System.EventHandler(this.pictureBoxRemove_Click);
            // 
            // pictureBoxRename
            // 
            this.pictureBoxRename.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.pictureBoxRename.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pictureBoxRename.Image = Properties.Resources.Write_Letter;
            this.pictureBoxRename.Location = new System.Drawing.Point(95, 0);
            this.pictureBoxRename.Name = "pictureBoxRename";
            this.pictureBoxRename.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxRename.TabIndex = 6;
            this.pictureBoxRename.TabStop = false;
            this.pictureBoxRename.Click += new System.EventHandler(this.pictureBoxRename_Click);
            // 
            // TableControl
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pictureBoxRename);
            this.Controls.Add(this.pictureBoxRemove);
            this.Controls.Add(this.pictureBoxAddBack);
            this.Controls.Add(this.listFields);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(127, 127);
            this.Name = "TableControl";
            this.Size = new System.Drawing.Size(127, 168);
            this.MouseLeave += new System.EventHandler(this.TableControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TableControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TableControl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TableControl_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.FieldPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddBack)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRename)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region MoveTableEventArgs
        /// <summary>
        /// MousePosition is set only for TableMoved and is in screen coordinates; for start and
        /// stop events it stays Point.Empty.
        /// </summary>
        public class MoveTableEventArgs : EventArgs
        {
            private TableControl _table;
            private Point _mousePosition;

            #region Properties

            public TableControl Table
            {
                get { return _table; }
            }

            public Point MousePosition
            {
                get { return _mousePosition; }
            }
            #endregion

            public MoveTableEventArgs(TableControl Table)
            {
                _table = Table;
            }

            public MoveTableEventArgs(TableControl Table, Point MousePosition)
            {
                _table = Table;
                _mousePosition = MousePosition;
            }
        }
        #endregion

        #region ColumnFieldInfo
        public class ColumnFieldInfo
        {
            private string _name;
            private string _alias;
            private DbType _dbType;
            private bool _isKeyColumn;

            /// <summary>
            /// The column name in the underlying database
            /// </summary>
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            /// <summary>
            /// The display name of the column (overrides Name)
            /// </summary>
            public string Alias
            {
                get { return _alias; }
                set { _alias = value; }
            }

            /// <summary>
            /// The underlying data type for the column
            /// </summary>
            public DbType DbType
            {
                get { return _dbType; }
                set { _dbType = value; }
            }

            /// <summary>
            /// Defaults to true, although every constructor sets it explicitly.
            /// </summary>
            private bool _isDisplayed = true;
            /// <summary>
            /// Determines whether or not the column is diplayed in the table
            /// </summary>
            public bool IsDisplayed
            {
                get { return _isDisplayed; }
                set { _isDisplayed = value; }
            }

            /// <summary>
            /// Determines whether or not the column is a primary key field
            /// </summary>
            public bool IsKeyColumn
            {
                get { return _isKeyColumn; }
                set { _isKeyColumn = value; }
            }

            /// <summary>
            /// The shorter constructors create a displayed column with no alias; only the second
            /// one can mark it as a key.
            /// </summary>
            public ColumnFieldInfo(string Name, DbType dbType) : this(Name, null, dbType, true, false) { }
            public ColumnFieldInfo(string Name, DbType dbType, bool IsKeyColumn) : this(Name, null, dbType, true, IsKeyColumn) { }
            public ColumnFieldInfo(string Name, string Alias, DbType DbType, bool IsDisplayed, bool IsKeyColumn) {
                _name = Name;
                _alias = Alias;
                _dbType = DbType;
                _isDisplayed = IsDisplayed;
                _isKeyColumn = IsKeyColumn;
            }

            /// <summary>
            /// Returns the Alias if it exists, else the Name.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // An empty alias counts as missing, so the name is shown.
                if (string.IsNullOrEmpty(_alias)) 
                    return _name;
                return _alias;
            }
        }
        #endregion
    }
}
