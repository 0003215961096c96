/*
 * Checks the image capture and editing code through its public members and, where nothing public
 * reaches a control, through private fields read by reflection with the Field helper. Most tests
 * draw the two-colour RedBlue bitmap, so a result can be checked by reading single pixels whose
 * colour follows from which half they fall in. The dialog tests show real forms and pump the
 * message loop with Application.DoEvents so that layout and event handlers run before the checks.
 * The size test changes a stored configuration value and puts the saved one back in a finally
 * block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.ImageCapture;
using ELBETO.ImageCaptureDialogs;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>Image capture (033) and the crop / rotate / effects dialogs (056).</summary>
    public class ImageCaptureTests
    {
        /// <summary>A 200 x 100 picture: red left half, blue right half.</summary>
        private static Bitmap RedBlue()
        {
            var bmp = new Bitmap(200, 100);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Columns 0-99 are red and columns 100-199 are blue, so any pixel with x below 100
                // reads red and any other reads blue; every pixel check below relies on this
                // split.
                g.FillRectangle(Brushes.Red, 0, 0, 100, 100);
                g.FillRectangle(Brushes.Blue, 100, 0, 100, 100);
            }
            return bmp;
        }

        [Fact]
        public void PhotoFromAFileIsLoadedAndANonImageFileIsRefused()
        {
            // A fresh directory named by a hyphen-free GUID keeps repeated runs apart, and the
            // finally block deletes it with everything in it.
            string dir = Path.Combine(Path.GetTempPath(), "cap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // The text file gets a .png name, so a refusal has to come from its content and
                // not from its extension.
                string photo = Path.Combine(dir, "photo.png"), text = Path.Combine(dir, "note.png");
                using (Bitmap bmp = RedBlue())
                    bmp.Save(photo, ImageFormat.Png);
                File.WriteAllText(text, "not a picture");

                var lib = new PhotoFile { FileName = photo };
                Assert.True(lib.CaptureImage());
                Assert.Equal(new Size(200, 100), lib.TheImage.Size);
                // Pixel (150, 50) lies in the blue half, which shows that the pixels were decoded
                // and not only the size.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)lib.TheImage).GetPixel(150, 50).ToArgb());

                lib.FileName = text;
                Assert.False(lib.CaptureImage());
                // After the refused file the image still has the first photo's size, so a failed
                // capture must leave the earlier image in place.
                Assert.Equal(new Size(200, 100), lib.TheImage.Size);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void WithNoCameraAttachedNoPhotoDeviceIsListedAndNothingIsCaptured()
        {
            // The test assumes a machine with no capture hardware; any attached camera would make
            // this list non-empty.
            Assert.Empty(ImageCaptureDevice.GetAllAvailablePhotoDevices());
            // With nothing captured, both the returned image and the out device are expected to be
            // null.
            Image image = ImageCaptureDevice.CapturePhotoFromAnyDevice(IntPtr.Zero, null, null, out ImageCaptureDevice device);
            Assert.Null(image);
            Assert.Null(device);
            Assert.Null(ImageCaptureDevice.CaptureTopazSignature(IntPtr.Zero, null));
        }

        [Fact]
        public void CropKeepsTheSelectedRegionAndRotationTurnsTheImage()
        {
            using (var crop = new ImageCropControl())
            {
                crop.SourceImage = RedBlue();
                crop.ShowCropRegion = true;
                // The 40 x 30 area at (120, 10) covers source columns 120-159, all in the blue
                // half, so its centre (20, 15) maps to source pixel (140, 25) and must read blue.
                crop.CropAreaLocation = new Point(120, 10);
                crop.CropAreaSize = new Size(40, 30);
                var cropped = (Bitmap)crop.CroppedImage;
                Assert.Equal(new Size(40, 30), cropped.Size);
                Assert.Equal(Color.Blue.ToArgb(), cropped.GetPixel(20, 15).ToArgb());

                // A quarter turn clockwise: the red left half comes to the top.
                crop.RotateImage();
                // The rotated picture is read back from SourceImage, and its width and height are
                // swapped from 200 x 100 to 100 x 200.
                var turned = (Bitmap)crop.SourceImage;
                Assert.Equal(new Size(100, 200), turned.Size);
                // A clockwise quarter turn sends source column x to row x, so red columns 0-99
                // fill rows 0-99 and blue fills rows 100-199; (50, 20) samples the red part and
                // (50, 180) the blue.
                Assert.Equal(Color.Red.ToArgb(), turned.GetPixel(50, 20).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), turned.GetPixel(50, 180).ToArgb());
            }
        }

        [Fact]
        public void RaisingBrightnessMakesEveryChannelLighter()
        {
            using (var dialog = new ImageEffectsDialog())
            {
                var grey = new Bitmap(20, 20);
                using (Graphics g = Graphics.FromImage(grey))
                    g.Clear(Color.FromArgb(100, 100, 100));
                Image modified = null;
                // The handler is attached before the source is set, and each raise overwrites
                // modified, so the image from the last raise is the one checked.
                dialog.ImageModified += (sender, e) => modified = dialog.ModifiedImage;
                dialog.SourceImage = grey;

                // The track bar is private and is reached through its field name by reflection.
                var brightness = (TrackBarControl)typeof(ImageEffectsDialog)
                    .GetField("brightnessTrackBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                brightness.Value = 500;
                // The same image is set again after the value changes, and the test depends on
                // this applying the new brightness and raising ImageModified again.
                dialog.SourceImage = grey;

                Color after = ((Bitmap)modified).GetPixel(10, 10);
                // A grey of 100 in every channel gives one threshold for all three channels, and
                // the colour itself is the failure message.
                Assert.True(after.R > 100 && after.G > 100 && after.B > 100, after.ToString());
                // The source bitmap must still read 100, so the effect has to work on a copy and
                // not on the bitmap it was given.
                Assert.Equal(100, grey.GetPixel(10, 10).R);
            }
        }

        /// <summary>
        /// With the image size set to the image's own, the size an effect falls back to is the
        /// picture's own size, as the loaders keep it (it was empty).
        /// </summary>
        [Fact]
        public void TheDefaultSizeForTheImagesOwnSizeIsThePicturesSize()
        {
            // The database has to be ready and open before any configuration value can be read or
            // updated.
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.AppData.DA.Database.Open();
            // The current setting is kept so that the finally block can restore it, and later
            // tests then see the configuration unchanged.
            string saved = ELBETO.AsureID.AppData.DA.Config.GetStringValue("ImageWidthAndHeight");
            try
            {
                ELBETO.AsureID.AppData.DA.Config.Update("ImageWidthAndHeight", "Use Image Width & Height");
                // With the own-size option, the 200 x 100 RedBlue picture must give back exactly
                // 200 x 100.
                Assert.Equal(new Size(200, 100), ELBETO.AsureID.Template.ImageConverter.GetDefaultImageSize(RedBlue()));
            }
            finally
            {
                ELBETO.AsureID.AppData.DA.Config.Update("ImageWidthAndHeight", saved);
            }
        }

        /// <summary>
        /// The edit dialog sizes its window around the image group; with a small picture every
        /// control still lies inside its window and the picture and its preview inside the group,
        /// and OK, Cancel and Capture image stay below the group.
        /// </summary>
        [Fact]
        public void TheEditDialogShowsEveryControlAroundASmallPicture()
        {
            using (var dialog = new ImageEditDialog())
            {
                // A PhotoFile with no file name gives the dialog a capture source without any
                // device.
                dialog.CaptureLib = new PhotoFile();
                // A 60 x 40 picture is much smaller than the dialog's buttons and panels, which is
                // the layout case under check.
                dialog.OriginalImage = new Bitmap(60, 40);
                dialog.Show();
                // DoEvents lets the shown form handle its pending layout messages before any
                // bounds are read.
                Application.DoEvents();
                Control group = Field<Control>(dialog, "imageGroupControl");
                // These controls sit inside the image group and not in the dialog's own Controls,
                // so they are added to the checked set by name.
                var image = new[] { "xtraScrollableControl1", "imageCropControl1", "previewImagePictureEdit" }.Select(name => Field<Control>(dialog, name));
                // Only visible controls are checked; each must lie wholly inside its parent's
                // client area, and the message names the control and both rectangles.
                foreach (Control control in dialog.Controls.Cast<Control>().Concat(image).Where(c => c.Visible))
                    Assert.True(control.Parent.ClientRectangle.Contains(control.Bounds), control.Name + " " + control.Bounds + " outside " + control.Parent.ClientRectangle);
                foreach (string name in new[] { "okButton", "cancelButton", "captureImageButton" })
                    Assert.True(Field<Control>(dialog, name).Top >= group.Bottom, name + " over " + group.Bounds);
            }
        }

        /// <summary>
        /// Edit image, then Cancel in the effects dialog: the edit dialog's preview keeps the
        /// picture (Cancel restores the defaults before the dialog closes and lets go of it).
        /// </summary>
        [Fact]
        public void CancelInTheEffectsDialogKeepsThePreviewPicture()
        {
            using (var dialog = new ImageEditDialog())
            {
                dialog.CaptureLib = new PhotoFile();
                dialog.OriginalImage = RedBlue();
                dialog.Show();
                Application.DoEvents();
                // Clicking Edit image shows the effects dialog and does not return until it
                // closes, so the Cancel click has to come from a timer that ticks inside that
                // dialog's message loop.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (sender, e) =>
                {
                    ImageEffectsDialog effects = Application.OpenForms.OfType<ImageEffectsDialog>().FirstOrDefault(f => f.Visible);
                    // Until a visible effects dialog exists, each tick does nothing and the timer
                    // keeps polling every 50 ms.
                    if (effects == null) return;
                    // The timer is stopped before the click, so Cancel is pressed only once.
                    timer.Stop();
                    Field<SimpleButton>(effects, "cancelButton").PerformClick();
                };
                timer.Start();
                Field<SimpleButton>(dialog, "editImageButton").PerformClick();
                // The timer is disposed once the effects dialog has returned, so no tick can run
                // against forms that are already closed.
                timer.Dispose();
                Assert.NotNull(Field<Control>(dialog, "previewImagePictureEdit").BackgroundImage);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name; the field must be declared on the object's
            // own runtime type, because GetField with these flags does not return private fields
            // of base classes.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
