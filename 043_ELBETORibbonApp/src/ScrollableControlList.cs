using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using DevExpress.XtraEditors;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// This control will automatically position its child controls from left to right, top
    /// to bottom.
    /// </summary>
    public class ScrollableControlList : XtraScrollableControl
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new ScrollableControlList.
        /// </summary>
        public ScrollableControlList()
        {
            InitializeComponent();

            // Layout is recomputed on every add, remove and resize. Controls are placed in
            // Controls collection order.
            ControlAdded += new ControlEventHandler(ScrollableControlList_ControlAdded);
            ControlRemoved += new ControlEventHandler(ScrollableControlList_ControlRemoved);
            Resize += new EventHandler(ScrollableControlList_Resize);
        }

        /// <summary>
        /// Initializes a new ScrollableControlList that is attached to the specified container.
        /// </summary>
        /// <param name="container">The parent container of this control.</param>
        public ScrollableControlList(System.ComponentModel.IContainer container) : this()
        {
            // Registering with the container ties this control's disposal to the container's.
            container.Add(this);
        }
        #endregion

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
        /// Flows children left to right and wraps to a new row when the next one would pass the
        /// right edge. For example, with width 300 and 120-wide controls, the first two sit at x 0
        /// and 120, and the third wraps since 240 + 120 &gt; 300.
        /// </summary>
        private void UpdateControlPositions()
        {
            int left = DisplayRectangle.Left;
            int top = DisplayRectangle.Top;
            foreach (var control in Controls.Cast<Control>())
            {
                // A control that is first in its row is never wrapped. A control wider than the
                // list therefore keeps its own row instead of leaving an empty row above it.
                if (left > this.DisplayRectangle.Left && left + control.Width > Width)
                {
                    left = this.DisplayRectangle.Left;
                    // The row advance uses the height of the control that wraps, so rows line up
                    // only when all children share one height.
                    top += control.Height;
                }
                control.Location = new Point(left, top);
                left += control.Width;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

    /// <summary>
    /// Designs ScrollableControlLists.
    /// </summary>
    public class ScrollableControlListDesigner : IDesigner
    {
        #region Private Fields
        private List<Control> controls = new List<Control>(0);

        private IComponent m_component;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the component that the designer manages.
        /// </summary>
        public IComponent Component
        {
            get
            {
                return m_component;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Performs the default action for the selected control.
        /// </summary>
        public void DoDefaultAction()
        {
            // The default action runs the same handler as the "Add a button" verb.
            AddButtonToImageList(this, EventArgs.Empty);
        }

        /// <summary>
        /// Initializes the designer with the specified component.
        /// </summary>
        /// <param name="component">The IComponent to associate the designer with. This component is typically the base component for this designer.</param>
        public void Initialize(IComponent component)
        {
            m_component = component;
        }
        #endregion

        #region Public Designer Verbs
        /// <summary>
        /// Gets a collection of designer actions that are used to configure a
        /// component.
        /// </summary>
        public DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on every read.
                DesignerVerbCollection verbs = new DesignerVerbCollection();
                DesignerVerb addButtonVerb = new DesignerVerb("Add a button", AddButtonToImageList);
                verbs.Add(addButtonVerb);
                return verbs;
            }
        }

        /// <summary>
        /// Disposes the designer and its associated component.
        /// </summary>
        public void Dispose()
        {
            // Initialize must have run first, since Component is null before that.
            Component.Dispose();
        }
        #endregion

        #region Designer Actions
        private void AddButtonToImageList(object sender, EventArgs e)
        {
            MessageBox.Show("Not yet implemented.");
        }
        #endregion
    }
}
