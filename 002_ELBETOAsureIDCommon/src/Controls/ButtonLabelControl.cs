using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
    public interface ICheckButton
    {
        bool Pressed { set; get; }
        int GroupIndex { get; set; }
        Object Tag { set; get; }
        int Width { set; get; }
        int Height { set; get; }
        event EventHandler Click;
        event MouseEventHandler MouseDoubleClick;
    }

    /// <summary>
    /// Represents a control that combines a two state button (toggle-button), a caption label and a secondary detail label.
    /// </summary>
    public partial class ButtonLabelControl : XtraUserControl, ICheckButton, IButtonControl
    {
        /// <summary>
        /// Defaults to true, so a group enforces nothing until this is turned off.
        /// </summary>
        private bool m_bAllowAllUnpressed = true;
        /// <summary>
        /// -1 means ungrouped, which disables the one-pressed rule.
        /// </summary>
        private int m_GroupIndex = -1;
        /// <summary>
        /// Initializes a new instance of the ButtonLabelControl class.
        /// </summary>
        public ButtonLabelControl()
        {
            InitializeComponent();

            // The inner button's events are re-raised with this control as sender, so subscribers
            // never see the inner button.
            this.twoStateButton1.Click += new EventHandler(twoStateButton1_Click);
            this.twoStateButton1.CheckedChanged += new EventHandler(twoStateButton1_CheckedChanged);
            this.twoStateButton1.MouseDoubleClick += new MouseEventHandler(twoStateButton1_MouseDoubleClick);
        }

        /// <summary>
        /// Gets/Sets whether or not all buttons of this control's group may be rendered unpressed at the same time.
        /// Note that this is honored only if the GroupIndex is >= 0 and the group holds more than one button
        /// within the parent container.
        /// </summary>
        public bool AllowAllUnpressed
        {
            get { return m_bAllowAllUnpressed; }
            set { m_bAllowAllUnpressed = value; }
        }

        /// <summary>
        /// Gets/Sets a GroupIndex for this ButtonLabelControl. When AllowAllUnpressed is false, only one button per group
        /// (same GroupIndex within the same parent) may render in a pressed state.
        /// </summary>
        public int GroupIndex
        {
            get { return m_GroupIndex; }
            set { m_GroupIndex = value; }
        }

        /// <summary>
        /// Gets/Sets the text associated with this control.
        /// </summary>
        public new string Text
        {
            // This hides Control.Text, so code that holds the control as a Control reads and
            // writes the base text, not the caption.
            get { return captionLabel.Text; }
            set
            {
                captionLabel.Text = value;
                // The caption does not wrap and ends in an ellipsis, so the tooltip carries the
                // full text.
                captionLabel.ToolTip = value;
            }
        }

        /// <summary>
        /// Gets/Sets the text presentation of the caption label
        /// </summary>
        public ButtonLabelStyle TextLabelStyle
        {
            get { return (captionLabel.Appearance.TextOptions.WordWrap == DevExpress.Utils.WordWrap.NoWrap) ? ButtonLabelStyle.SingleLineWithEllipses : ButtonLabelStyle.MultilineNoEllipses; }
            // Any style other than SingleLineWithEllipses turns wrapping on.
            set { captionLabel.Appearance.TextOptions.WordWrap = (value == ButtonLabelStyle.SingleLineWithEllipses) ? DevExpress.Utils.WordWrap.NoWrap : DevExpress.Utils.WordWrap.Wrap; }
        }

        /// <summary>
        /// Gets/Sets the text associated with the details label.
        /// </summary>
        public string Description
        {
            get { return descriptionLabel.Text; }
            set
            {
                descriptionLabel.Text = value;
                descriptionLabel.ToolTip = value;
                // Visibility follows the resulting text, so null or empty hides the label. Until
                // Description is set, the designer placeholder keeps it shown.
                descriptionLabel.Visible = (descriptionLabel.Text != null) && (descriptionLabel.Text.Length > 0);
            }
        }

        /// <summary>
        /// Gets/Sets the text presentation of the details label
        /// </summary>
        public ButtonLabelStyle DescriptionLabelStyle
        {
            get { return (descriptionLabel.Appearance.TextOptions.WordWrap == DevExpress.Utils.WordWrap.NoWrap) ? ButtonLabelStyle.SingleLineWithEllipses : ButtonLabelStyle.MultilineNoEllipses; }
            set { descriptionLabel.Appearance.TextOptions.WordWrap = (value == ButtonLabelStyle.SingleLineWithEllipses) ? DevExpress.Utils.WordWrap.NoWrap : DevExpress.Utils.WordWrap.Wrap; }
        }

        /// <summary>
        /// Gets/Sets the image
        /// </summary>
        public Image Image
        {
            get { return twoStateButton1.Image; }
            set { twoStateButton1.Image = value; }
        }

        /// <summary>
        /// Gets/Sets whether or not this control is in the pressed/checked state.
        /// </summary>
        public bool Pressed
        {
            // Pressed is the inner button's Checked state, so setting it raises CheckedChanged and
            // runs the group logic.
            get { return twoStateButton1.Checked; }
            set { twoStateButton1.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the dialog box result produced in the parent form when the button is clicked.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return twoStateButton1.DialogResult; }
            set { twoStateButton1.DialogResult = value; }
        }

        /// <summary>
        /// Notifies a control that it is the default button so that its appearance and behavior is adjusted accordingly.
        /// </summary>
        /// <param name="value">true if the control should behave as the default button.</param>
        public void NotifyDefault(bool value)
        {
            twoStateButton1.NotifyDefault(value);
        }

        /// <summary>
        /// Generates a Click event for a button.
        /// </summary>
        public void PerformClick()
        {
            twoStateButton1.PerformClick();
        }

        /// <summary>
        /// Locates a list of buttons (ICheckButton-implementing) controls in this group.
        /// </summary>
        private List<ICheckButton> GroupButtons
        {
            get
            {
                List<ICheckButton> Buttons = new List<ICheckButton>();
                // The list is rebuilt from the parent's current children on every read, so the
                // handler reads it twice per change.
                foreach (Control Candidate in this.Parent.Controls)
                {
                    if (Candidate is ICheckButton)
                    {
                        ICheckButton CandidateImpl = Candidate as ICheckButton;
                        // Only non-negative indexes form groups. Buttons at the default of -1 are
                        // never collected, even alongside each other.
                        if ((CandidateImpl.GroupIndex >= 0) && (CandidateImpl.GroupIndex == this.GroupIndex))
                        Buttons.Add(CandidateImpl);
                    }
                }

                return Buttons;
            }
        }

        #region Events
        /// <summary>
        /// Occurs when the control is clicked.
        /// </summary>
        public new event EventHandler Click;
        /// <summary>
        /// Occurs when the control is double-clicked by the user.
        /// </summary>
        public new event MouseEventHandler MouseDoubleClick;
        /// <summary>
        /// Occurs when the check value of the button is changed.
        /// </summary>
        public event EventHandler CheckStateChanged;
        #endregion Events

        #region Event Triggers
        /// <summary>
        /// Propagates the twoStateButton1.Click event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void twoStateButton1_Click(object sender, EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }

        /// <summary>
        /// Propagates the twoStateButton1.CheckedChanged event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void twoStateButton1_CheckedChanged(object sender, EventArgs e)
        {
            // The one-pressed rule applies only when AllowAllUnpressed is false, the control is
            // grouped, and the group holds at least one other button, since GroupButtons also
            // includes this control. GroupButtons reads Parent.Controls, so the control must have
            // a parent whenever this rule is active.
            if ((!AllowAllUnpressed) && (GroupIndex >= 0) && (GroupButtons.Count > 1))
            {
                bool bHasPressedSiblings = false;
                foreach (ICheckButton Sibling in GroupButtons)
                {
                    // The list contains this control too, so it is skipped by reference.
                    if ((Sibling != this) && (Sibling.Pressed))
                    {
                        // The sibling's own handler sees this button still pressed, so it accepts
                        // being released and does not press itself again.
                        if (Pressed)
                            Sibling.Pressed = false;

                        bHasPressedSiblings = true;
                    }
                }

                // The change was an unpress and no other button in the group is pressed, so this
                // button is pressed again to keep one button down.
                if ((!Pressed) && !bHasPressedSiblings)
                {
                    // Unchecking the last pressed button won't be allowed
                    Pressed = true;
                    // Returning here keeps the rejected unpress from being reported through
                    // CheckStateChanged.
                    return;
                }
            }

            if (CheckStateChanged != null)
                CheckStateChanged(this, e);
        }

        /// <summary>
        /// Propagates the twoStateButton1.MouseDoubleClick event.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void twoStateButton1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (MouseDoubleClick != null)
                MouseDoubleClick(this, e);
        }
        #endregion  Event Triggers

        /// <summary>
        /// These forward to the inherited Control members to satisfy ICheckButton.
        /// </summary>
        object ICheckButton.Tag
        {
            get { return base.Tag; }
            set { base.Tag = value; }
        }
        int ICheckButton.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        int ICheckButton.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
    }
}
