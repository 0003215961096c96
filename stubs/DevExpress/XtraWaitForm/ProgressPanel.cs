// Stand-in for DevExpress (not the real library): a "please wait" panel with a caption and a description.
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    /// <summary>
    /// Stacks a caption, a description and a marquee progress bar in one panel.
    /// </summary>
    public class ProgressPanel : Panel
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 20 };
        private readonly Label description = new Label { Dock = DockStyle.Fill };
        private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 12 };

        public ProgressPanel()
        {
            Controls.Add(description);
            Controls.Add(caption);
            Controls.Add(bar);
        }

        public string Caption { get => caption.Text; set => caption.Text = value; }
        public string Description { get => description.Text; set => description.Text = value; }
        public bool ShowCaption { get => caption.Visible; set => caption.Visible = value; }
        public bool ShowDescription { get => description.Visible; set => description.Visible = value; }
    }
}
