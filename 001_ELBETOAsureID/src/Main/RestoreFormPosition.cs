/*
 * Saves a form's location, size, window state and the working area of every screen as an XML
 * string, and later applies such a string back to a form. GeometryToString builds the string and
 * GeometryFromString reads it, both through XmlSerializer over WindowPositionInfo with the default
 * text encoding, so both sides must share that encoding. Any exception is swallowed, so a bad
 * string leaves the form's default placement in place.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Main
{
    public static class RestoreFormPosition
    {
        public static void GeometryFromString(string thisWindowGeometry, Form formIn)
        {
            try
            {
                MemoryStream inputStream = new MemoryStream(System.Text.Encoding.Default.GetBytes(thisWindowGeometry));
                XmlSerializer serializer = new XmlSerializer(typeof(WindowPositionInfo));
                WindowPositionInfo windowPosition = serializer.Deserialize(inputStream) as WindowPositionInfo;

                // A maximized form gets MaximisedPoint without any screen check; a normal form
                // keeps its default placement unless the screens match the saved ones, and other
                // states only change WindowState below.
                switch (windowPosition.WindowState)
                {
                    case FormWindowState.Maximized:
                        formIn.Location = windowPosition.MaximisedPoint;
                        formIn.StartPosition = FormStartPosition.Manual;
                        break;

                    case FormWindowState.Normal:
                        if (IdenticalScreenConfiguration(windowPosition.WorkingArea))
                        {
                            formIn.Location = windowPosition.Location;
                            formIn.Size = windowPosition.Size;
                            formIn.StartPosition = FormStartPosition.Manual;
                        }
                        break;
                }

                // Set after Location and Size, so the normal bounds are in place before the state
                // changes.
                formIn.WindowState = windowPosition.WindowState;
            }
            catch
            {
            }
        }

        public static string GeometryToString(Form mainForm)
        {
            try
            {
                WindowPositionInfo windowPosition = new WindowPositionInfo();
                windowPosition.Location = mainForm.Location;
                windowPosition.Size = mainForm.Size;
                windowPosition.WindowState = mainForm.WindowState;

                // Working areas are stored in Screen.AllScreens order, which
                // IdenticalScreenConfiguration relies on.
                foreach (Screen screen in Screen.AllScreens)
                {
                    windowPosition.WorkingArea.Add(screen.WorkingArea);
                }

                MemoryStream outputStream = new MemoryStream();
                XmlSerializer serializer = new XmlSerializer(typeof(WindowPositionInfo));
                serializer.Serialize(outputStream, windowPosition);

                return System.Text.Encoding.Default.GetString(outputStream.ToArray());
            }
            catch
            {
                // Any failure yields an empty string instead of throwing.
                return string.Empty;
            }
        }

        private static bool IdenticalScreenConfiguration(List<Rectangle> savedScreenInfo)
        {
            //Check if the number of screens has changed.
            if (savedScreenInfo.Count != Screen.AllScreens.Length) return false;

            for (int i = 0; i < savedScreenInfo.Count; i++)
            {
                // Comparison is by index, so two identical screens listed in swapped order still
                // count as a changed layout.
                if (savedScreenInfo[i] != Screen.AllScreens[i].WorkingArea) return false;
            }

            return true;
        }
    }
}
