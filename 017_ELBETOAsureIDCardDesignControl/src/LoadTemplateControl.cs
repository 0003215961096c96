/*
 * Fills a gallery of template buttons by opening each template file in a folder on a worker
 * thread. Results reach the UI thread through a locked queue that a timer drains. The worker
 * caches each opened template by path, builds a thumbnail from the first card's default front
 * background and enqueues it with the file name as caption. Each tick adds the queued buttons,
 * then either stops on the volatile completion flag or animates a loading label. Checking a button
 * copies card settings from the cached template into TemplateProperties and raises the control's
 * events; cancelling sets a stop flag that both sides poll.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using System.Threading;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class LoadTemplateControl : DevExpress.XtraEditors.XtraUserControl, INewTemplateControl
    {
        #region private fields

        /// <summary>
        /// The worker checks this only before enqueuing each template, so a file already being
        /// opened still finishes; the timer stops on its next tick.
        /// </summary>
        private volatile bool _loadStop     = false;
        /// <summary>
        /// Written by the worker once its file loop ends or the folder read fails; the timer then
        /// stops and hides the loading label.
        /// </summary>
        private volatile bool _loadComplete = false;
        /// <summary>
        /// Created once in the constructor; a Thread can be started only once.
        /// </summary>
        private Thread _loadThread          = null;
        #endregion

        #region Constructor

        public LoadTemplateControl()
        {
            InitializeComponent();

            // Create a thread for loading  templates
            _loadThread                 = new Thread(new ThreadStart(LoadTemplateThread));

            // Both teardown paths cancel, so the worker stops queuing and the timer stops.
            this.HandleDestroyed       += new EventHandler(LoadTemplateControl_HandleDestroyed);
            this.Disposed              += new EventHandler(LoadTemplateControl_Disposed);
        }
        #endregion

        #region Public methods

        private void LoadTemplateControl_HandleDestroyed(object sender, EventArgs e)
        {
            CancelTemplateLoad();
        }

        private void LoadTemplateControl_Disposed(object sender, EventArgs e)
        {
            CancelTemplateLoad();
        }

        // Start loading templates
        public void LoadTemplates()
        {
            // Start animation
            loadTimer.Start();

            // Load previews of all the templates in the specified folder
            try
            {
                // The designer also enables the timer, so it ticks from construction. A second
                // call throws ThreadStateException from Start, which the empty catch absorbs, so
                // only the first call loads.
                if (_loadThread != null)
                    _loadThread.Start();
            }
            catch (Exception) { }
        }

        private void LoadTemplateThread()
        {
            try
            {
                // Load all templates from specified folder
                if (TemplateFolderPath.Length > 0)
                {
                    Char[] invalidChars = Path.GetInvalidPathChars();

                    // Parse all the template files in the template folder
                    foreach (string filePath in Directory.GetFiles(TemplateFolderPath, DEFAULT_TEMPLATE_EXTENSION, SearchOption.TopDirectoryOnly))
                    {
                        try
                        {
                            // Open template
                            ITemplate _template = CardTemplate.Open(filePath);

                            // Check if template file loaded
                            if (_template != null)
                            {
                                // Get the caption
                                int captionStrtPos  = filePath.LastIndexOf(Path.DirectorySeparatorChar);
                                // Caption is the text after the last separator, e.g.
                                // Templates\Badge.xtp gives Badge.xtp; a path with no separator is
                                // used whole.
                                string caption      = captionStrtPos >= 0 ? filePath.Substring(captionStrtPos + 1) : filePath;

                                // Cache the template
                                lock (_templateDictionary)
                                    _templateDictionary.Add(filePath, _template);

                                // The template is cached before the stop check, so a cancelled
                                // load can still leave its last template in the dictionary; the
                                // thumbnail is built while holding the queue lock.
                                lock (_templateQueue)
                                {
                                    if (_loadStop)
                                        return;

                                    // Get bg image
                                    Image bgImage       = GetTemplateImage(_template);

                                    // Queue the templates for UI updation
                                    _templateQueue.Enqueue(new TemplateButtonInfo(bgImage, caption, filePath));
                                }
                            }
                        }
                        // Continue attempting to open other templates if one of them fails to open
                        catch(Exception ex)
                        {
                            Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("New Template Dialog \"Sample Gallery\" - Error loading template {0}", filePath));
                            Logging.Instance.LogException(this, TraceEventType.Error, ex);
                        }
                    }

                    // Not set when the folder path is empty; the timer then runs until the load
                    // is cancelled.
                    _loadComplete = true;
                }
            }
            catch(Exception ex)
            {
                // A failure outside the per-file handler, such as Directory.GetFiles on a missing
                // folder, ends the load and marks it complete so the timer stops.
                Logging.Instance.LogEvent(this, TraceEventType.Error, string.Format("New Template Dialog \"Sample Gallery\" - Error loading templates from {0}", TemplateFolderPath));
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                _loadComplete = true;
            }
        }

        internal void CancelTemplateLoad()
        {
            _loadStop = true;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Uses the first default background on the first card's front: an Image one is scaled onto
        /// a white bordered base, a Color one becomes a solid thumbnail, and a default of another
        /// type is passed over so the loop keeps looking. With none found the result is plain
        /// white.
        /// </summary>
        private Image GetTemplateImage(ITemplate template)
        {
            // Default image generated from the background object in a template
            if (template != null && template.Cards != null && template.Cards.Count > 0 &&
                template.Cards[0].FrontSide != null && template.Cards[0].FrontSide.BackgroundObjects != null)
            {
                foreach (TemplateObjectBackground obj in template.Cards[0].FrontSide.BackgroundObjects)
                {
                    if (obj.DefaultBackground)
                    {
                        // Create image thumbnail for the template button
                        if (obj.BgType == BackgroundType.Image)
                        {
                            Image templateBgImage = CreateColorBgThumbnailImage(template, Color.White);

                            using (Graphics g = Graphics.FromImage(templateBgImage))
                            using (Image resizedImage = obj.BackgroundImage.GetThumbnailImage(templateBgImage.Width, templateBgImage.Height, null, IntPtr.Zero))
                            {
                                // The thumbnail is scaled to the full bitmap size, then drawn 3
                                // pixels smaller at 2,2 so the border stays visible; for a 40 by
                                // 30 base that is 37 by 27.
                                g.DrawImage(resizedImage, new Rectangle(2, 2, templateBgImage.Width - 3, templateBgImage.Height - 3));
                                return templateBgImage;
                            }
                        }

                        // Create a solid color image for the button icon
                        if (obj.BgType == BackgroundType.Color)
                        {
                            return CreateColorBgThumbnailImage(template, obj.BackgroundColour);
                        }
                    }
                }
            }

            // Create a default image
            return CreateColorBgThumbnailImage(template, Color.White);
        }

        // Create a colored thumbnail for a specified size and color
        private Image CreateColorBgThumbnailImage(ITemplate template, Color color)
        {
            // Landscape cards get 40 by 30 from DEFAULT_BG_IMAGE_RECT; any other orientation swaps
            // to 30 by 40.
            int bgWidth     = template.Cards[0].Orientation == CardOrientation.Landscape ? DEFAULT_BG_IMAGE_RECT.Width : DEFAULT_BG_IMAGE_RECT.Height;
            int bgHeight    = template.Cards[0].Orientation == CardOrientation.Landscape ? DEFAULT_BG_IMAGE_RECT.Height : DEFAULT_BG_IMAGE_RECT.Width;

            Image image     = new Bitmap(bgWidth, bgHeight);

            using (Graphics graphics = Graphics.FromImage(image))
            using (SolidBrush brush = new SolidBrush(color))
            {
                // Fill and black outline both start at 1,1 with each size minus 2, e.g. 38 by 28
                // for a 40 by 30 bitmap.
                graphics.FillRectangle(brush, 1, 1, bgWidth - 2, bgHeight - 2);
                graphics.DrawRectangle(Pens.Black, 1, 1, bgWidth - 2, bgHeight - 2);
                return image;
            }
        }

        // A private method used by the 'loadTimer' for adding a template button in the UI thread
        private void AddButton(Image image, string text, string filePath)
        {
            ButtonLabelControl templates    = new ButtonLabelControl();
            templates.AllowAllUnpressed     = false;
            templates.GroupIndex            = 1;
            templates.Image                 = image;
            templates.Text                  = text;
            templates.TextLabelStyle        = ButtonLabelStyle.EtchedLabel;
            // The Tag carries the file path that button_CheckStateChanged uses as its key into the
            // template cache.
            templates.Tag                   = filePath;
            templates.CheckStateChanged    += new EventHandler(button_CheckStateChanged);
            templates.Click                += new EventHandler(button_Click);
            templates.MouseDoubleClick     += new MouseEventHandler(button_MouseDoubleClick);
            templates.Height                = 100;
            templateControlList.Controls.Add(templates);
        }

        // Load preset definition
        private void button_CheckStateChanged(object sender, EventArgs e)
        {
            // The path is stored even when the lookup finds nothing; card size, orientation and
            // the other settings then keep their previous values.
            TemplateProperties.TemplateFilePath = (sender as ICheckButton).Tag as string;

            ITemplate _template = null;
            lock (_templateDictionary)
                _templateDictionary.TryGetValue(TemplateProperties.TemplateFilePath, out _template);

            if (_template != null)
            {

                if (_template != null && _template.Cards != null && _template.Cards.Count > 0)
                {
                    ICard _card                                 = _template.Cards[0];
                    TemplateProperties.CardSize                 = _card.CardSize;
                    TemplateProperties.CardOrientation          = _card.Orientation;
                    TemplateProperties.DualSided                = _card.BackSide != null;
                    TemplateProperties.MagstripeEnabled         = _card.HasMagstripe;
                    // Cleared and refilled so the list holds only this card's technology device
                    // info.
                    TemplateProperties.TechDeviceInfoList.Clear();

                    foreach (ITemplateTechnology techObj in _card.TechnologyObjects)
                        TemplateProperties.TechDeviceInfoList.Add(techObj.GetDeviceInfo());
                }
            }
            
            // Unpress all other buttons
            foreach (ICheckButton checkButton in templateControlList.Controls)
            {
                // Clears the pressed state of every other button in the list.
                if ((object)checkButton != sender && checkButton.Pressed)
                    checkButton.Pressed = false;
            }

            // Raised after the properties and pressed states are updated, so handlers see the new
            // selection.
            if (CheckedStateChanged != null)
                CheckedStateChanged(sender, e);
        }

        private void button_Click(object sender, EventArgs e)
        {
            if (ItemClicked != null)
                ItemClicked(sender, e);
        }

        private void button_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ItemDoubleClicked != null)
                ItemDoubleClicked(sender, e);
        }

        #endregion

        #region public properties

        /// <summary>
        /// Read by the worker thread, so set it before LoadTemplates; an empty path never marks the
        /// load complete.
        /// </summary>
        public string TemplateFolderPath
        {
            get { return m_templateFolderPath; }
            set { m_templateFolderPath = value; }
        }

        public NewTemplateProperties TemplateProperties
        {
            get { return m_templateProperties; }
        }

        #endregion

        #region private delegates

        delegate void AddTemplateButtonDelegate(Image bgImage, string text, string description, string filePath);

        #endregion

        #region private fields

        /// <summary>
        /// Search pattern for Directory.GetFiles, top folder only.
        /// </summary>
        private const string DEFAULT_TEMPLATE_EXTENSION         = "*.xtp";
        private string m_templateFolderPath                     = "";
        /// <summary>
        /// Dot count for the next loading label; cycles 1, 2, 3, 4, 0 and round again.
        /// </summary>
        private int _numLoadingDots                             = 1;
        /// <summary>
        /// Also the lock object shared by the worker and the timer.
        /// </summary>
        private volatile Queue<TemplateButtonInfo> _templateQueue = new Queue<TemplateButtonInfo>();
        private NewTemplateProperties m_templateProperties      = new NewTemplateProperties(NewTemplateOperation.LoadRecentTemplate);
        /// <summary>
        /// Keyed by full file path as returned by Directory.GetFiles; read and written under its
        /// own lock from both threads.
        /// </summary>
        private Dictionary<string, ITemplate> _templateDictionary = new Dictionary<string, ITemplate>(5);
        private static Rectangle DEFAULT_BG_IMAGE_RECT          = new Rectangle(0, 0, 40, 30);
        private static int MAX_LOADING_DOTS                     = 3;

        #endregion

        #region explicit interface implementation - INewTemplateControl

        bool INewTemplateControl.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        #region public events

        public event EventHandler ItemDoubleClicked;
        public event EventHandler ItemClicked;
        public event EventHandler CheckedStateChanged;

        #endregion

        #endregion

        #region loadUpdateTemplateControlTimer Methods

        /// <summary>
        /// Runs on the UI thread, so buttons are created here rather than on the worker.
        /// </summary>
        private void loadTimer_Tick(object sender, EventArgs e)
        {
            if (_loadStop)
            {
                loadTimer.Stop();
                return;
            }

            lock (_templateQueue)
            {
                // Add buttons for the queued templates
                while (_templateQueue.Count > 0)
                {
                    TemplateButtonInfo info = _templateQueue.Dequeue();
                    AddButton(info.TemplateImage, info.Text, info.FilePath);
                }
            }

            if (_loadComplete)
            {
                loadTimer.Stop();

                this.loadingLabel.Text = string.Empty;
                this.loadingLabelPanel.Visible = false;

                return;
            }

            // Update loading message
            string displayText = Properties.Resources.LoadTemplateLabelText;

            for (int i = 0; i < _numLoadingDots; ++i)
                displayText     += ".";

            this.loadingLabel.Text  = displayText;
            // Goes up by one until it passes MAX_LOADING_DOTS: starting at 1 the label shows 1, 2,
            // 3 and 4 dots, then none, then 1 again.
            _numLoadingDots         = _numLoadingDots > MAX_LOADING_DOTS ? 0 : _numLoadingDots + 1;
        }

        #endregion
    }

    /// <summary>
    /// Carries one thumbnail, caption and path from the worker to the timer through the queue.
    /// </summary>
    internal struct TemplateButtonInfo
    {
        internal Image TemplateImage;
        internal string FilePath;
        internal string Text;

        internal TemplateButtonInfo(Image image, string text, string filePath)
        {
            TemplateImage  = image;
            Text           = text;
            FilePath       = filePath;
        }
    }
}
