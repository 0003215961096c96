/*
 * A RichTextBox whose File dependency property reloads the document when it changes: an existing
 * file is read as RTF into the whole document range, and a missing file replaces the content with
 * a plain message naming the path.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace IxtaTia.Controls
{
    public sealed class RichTextFile : RichTextBox
    {
        public static DependencyProperty FileProperty =
            DependencyProperty.Register("File", typeof(string), typeof(RichTextFile),
                                  new PropertyMetadata(OnFileChanged));

        public string File
        {
            get { return (string)GetValue(FileProperty); }
            set { SetValue(FileProperty, value); }
        }

        /// <summary>
        /// Called by WPF each time the File value changes; the new path is read back from the
        /// control rather than taken from the event args.
        /// </summary>
        private static void OnFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var richTextFile = d as RichTextFile;
            if (d == null)
                return;

            ReadFile(richTextFile.File, richTextFile.Document);
        }

        private static void ReadFile(string inFilename, FlowDocument inFlowDocument)
        {
            if (System.IO.File.Exists(inFilename))
            {
                // The range spans the whole document, so loading replaces all existing content
                // instead of appending to it.
                TextRange textRange = new TextRange(inFlowDocument.ContentStart, inFlowDocument.ContentEnd);
                FileStream fStream = new FileStream(inFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
                textRange.Load(fStream, DataFormats.Rtf);
                fStream.Close();
            }
            else
            {
                TextRange textRange = new TextRange(inFlowDocument.ContentStart, inFlowDocument.ContentEnd);
                textRange.Text = string.Format("Failed to load RTF file - {0}", inFilename);
            }
        }
    }
}
