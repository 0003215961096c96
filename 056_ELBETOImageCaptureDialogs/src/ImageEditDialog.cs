using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.ImageCapture;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;
using ImageConverter = ELBETO.AsureID.Template.ImageConverter;

namespace ELBETO.ImageCaptureDialogs
{
	public partial class ImageEditDialog : XtraForm
	{
		private CroppedRegionBorder m_croppedRegionBorder = CroppedRegionBorder.None;

		private int m_cropBorder = 10;

		private int m_xBorderSize = 30;

		private int m_yBorderSize = 110;

		private int m_extraHeightForReduction = 150;

		private IImageCaptureLib m_captureLib;

		private bool m_cropImageDisplaySizeSet;

		private System.Drawing.Image m_theImage;

		private System.Drawing.Image m_theCroppedImage;

		public System.Drawing.Imaging.ImageFormat ImageFormatType
		{
			get;
			set;
		}

		private Dictionary<string, string> cropValues = new Dictionary<string, string>();

		private ImageEffectsDialog m_effectDialog;

		public IImageCaptureLib CaptureLib
		{
			get
			{
				return m_captureLib;
			}
			set
			{
				m_captureLib = value;
			}
		}

		/// <summary>
		/// Gets or sets the original image.
		/// </summary>
		/// <value>The original image.</value>
		public System.Drawing.Image OriginalImage
		{
			get
			{
				return m_theImage;
			}
			set
			{
				// A null image is ignored and leaves the current image and buttons unchanged. Past
				// this check hasImage is always true.
				if (value == null)
				{
					return;
				}
				bool hasImage = value != null;
				// The format is read from the incoming image before it is passed to CloneImage.
				ImageFormatType = value.RawFormat;
				System.Drawing.Image image = null;
				if (hasImage)
				{
					image = ImageConverter.CloneImage(value);
				}
				okButton.Enabled = hasImage;
				editImageButton.Enabled = hasImage;
				LoadImage(image);
			}
		}

		/// <summary>
		/// Gets or sets the size of the image display.
		/// </summary>
		/// <value>The size of the image display.</value>
		public System.Drawing.Size OriginalImageDisplaySize
		{
			get
			{
				return imageCropControl1.ImageDisplaySize;
			}
			set
			{
				imageCropControl1.ImageDisplaySize = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the image display.
		/// </summary>
		/// <value>The size of the image display.</value>
		public System.Drawing.Size CropImageDisplaySize
		{
			get
			{
				return previewImagePictureEdit.Size;
			}
			set
			{
				m_cropImageDisplaySizeSet = true;
				previewImagePictureEdit.Size = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [crop image].
		/// </summary>
		/// <value><c>true</c> if [crop image]; otherwise, <c>false</c>.</value>
		public bool CropImage
		{
			get
			{
				return imageCropControl1.ShowCropRegion;
			}
			set
			{
				// The equality check stops a loop with showCropRegionCheckBox_CheckedChanged,
				// which calls back into this setter.
				if (showCropRegionCheckBox.Checked != value)
				{
					showCropRegionCheckBox.Checked = value;
				}
				imageCropControl1.ShowCropRegion = value;
				// The aspect-ratio option is only enabled while a crop region is shown.
				useAspectRatioCheckBox.Enabled = value;
			}
		}

		/// <summary>
		/// Gets the cropped image.
		/// </summary>
		/// <value>The cropped image.</value>
		public System.Drawing.Image CroppedImage
		{
			get
			{
				// m_theCroppedImage holds the latest result, including effects or auto-level. It
				// is filled from the crop control only when null.
				if (m_theCroppedImage == null)
				{
					m_theCroppedImage = imageCropControl1.CroppedImage;
				}
				return ImageConverter.CloneImage(m_theCroppedImage);
			}
		}

		public System.Drawing.Size CroppedImageSize
		{
			get
			{
				return imageCropControl1.CroppedImageSize;
			}
			set
			{
				// The preview follows the crop output size only until CropImageDisplaySize has
				// been set explicitly.
				if (!m_cropImageDisplaySizeSet)
				{
					previewImagePictureEdit.Size = value;
				}
				imageCropControl1.CroppedImageSize = value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ImageEditDialog"/> class.
		/// </summary>
		public ImageEditDialog()
		{
			InitializeComponent();
			// Frame sizes are measured from the designer layout and replace the field
			// initializers. ResizeFormToCropControl adds them back to the content size.
			m_xBorderSize = base.Width - imageGroupControl.Width;
			m_yBorderSize = base.Height - imageGroupControl.Height;
			// Both the preview size and the crop output size become empty. ResizeFormToCropControl
			// leaves the preview alone until a non-empty size is set.
			CroppedImageSize = default(System.Drawing.Size);
			if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ENTERPRISE || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.WORKGROUP2)
			{
				btnAutoLevel.Visible = true;
			}
			imageCropControl1.CropAreaChanged += imageCropControl1_CropAreaChanged;
			imageCropControl1.SizeChanged += imageCropControl1_SizeChanged;
		}

		/// <summary>
		/// Calculates the size of the form.
		/// </summary>
		/// <param name="imageSize">Size of the image.</param>
		/// <param name="cropImageSize">Size of the crop image.</param>
		/// <returns></returns>
		public System.Drawing.Size CalculateFormSize(System.Drawing.Size imageSize, System.Drawing.Size cropImageSize)
		{
			System.Drawing.Size size = cropImageSize;
			int width = imageSize.Width + size.Width + m_cropBorder + m_xBorderSize;
			// Height uses the taller of the two displays plus the frame and a fixed 150 px extra.
			int height = Math.Max(imageSize.Height, size.Height) + m_yBorderSize + m_extraHeightForReduction;
			return new System.Drawing.Size(width, height);
		}

		/// <summary>
		/// Resizes the form to fit the given screen.
		/// </summary>
		public void ResizeToScreen()
		{
			Screen screen = Screen.FromControl(this);
			System.Drawing.Size workingAreaSize = screen.WorkingArea.Size;
			System.Drawing.Size originalImageDisplaySize = OriginalImageDisplaySize;
			System.Drawing.Size cropImageDisplaySize = CropImageDisplaySize;
			System.Drawing.Size formSize = CalculateFormSize(originalImageDisplaySize, cropImageDisplaySize);
			float shrinkThreshold = 0.7f;
			// The form is shrunk only when its computed size reaches 70% of the working area in
			// either dimension. On a 1920x1040 area the limits are 1344x728.
			if ((float)formSize.Width < (float)workingAreaSize.Width * shrinkThreshold && (float)formSize.Height < (float)workingAreaSize.Height * shrinkThreshold)
			{
				return;
			}
			float originalAspectRatio = (float)originalImageDisplaySize.Width / (float)originalImageDisplaySize.Height;
			float cropAspectRatio = (float)cropImageDisplaySize.Width / (float)cropImageDisplaySize.Height;
			// A landscape or square image gets a third of the screen width, less the frame. A
			// portrait image gets two thirds of the height. For example, 1920 wide with a 30 px
			// frame gives 610; at 4:3 the height becomes 457.
			if (originalAspectRatio >= 1f)
			{
				originalImageDisplaySize.Width = workingAreaSize.Width / 3 - m_xBorderSize;
				originalImageDisplaySize.Height = (int)((float)originalImageDisplaySize.Width / originalAspectRatio);
			}
			else
			{
				originalImageDisplaySize.Height = workingAreaSize.Height * 2 / 3 - m_yBorderSize;
				originalImageDisplaySize.Width = (int)((float)originalImageDisplaySize.Height * originalAspectRatio);
			}
			// The preview keeps its own ratio. It is capped along the same dimension that limits
			// the original display, so it is never larger there.
			if (originalAspectRatio > cropAspectRatio)
			{
				if (cropImageDisplaySize.Height > originalImageDisplaySize.Height)
				{
					cropImageDisplaySize.Height = originalImageDisplaySize.Height;
					cropImageDisplaySize.Width = (int)((float)cropImageDisplaySize.Height * cropAspectRatio);
				}
			}
			else if (cropImageDisplaySize.Width > originalImageDisplaySize.Width)
			{
				cropImageDisplaySize.Width = originalImageDisplaySize.Width;
				cropImageDisplaySize.Height = (int)((float)cropImageDisplaySize.Width / cropAspectRatio);
			}
			OriginalImageDisplaySize = originalImageDisplaySize;
			CropImageDisplaySize = cropImageDisplaySize;
			// The crop control is made square with the longer display edge as its side, so it
			// holds the display at either orientation.
			int cropControlSide = ((originalImageDisplaySize.Width <= originalImageDisplaySize.Height) ? originalImageDisplaySize.Height : originalImageDisplaySize.Width);
			imageCropControl1.Size = new System.Drawing.Size(cropControlSide, cropControlSide);
		}

		/// <summary>
		/// Loads the image.
		/// </summary>
		/// <param name="image">The image.</param>
		private void LoadImage(System.Drawing.Image image)
		{
			m_theImage = image;
			imageCropControl1.SourceImage = m_theImage;
			// Preview sizing must come first: FormatPreviewImage builds its bitmap from the
			// preview panel's current size.
			ResizeFormToCropControl();
			m_theCroppedImage = imageCropControl1.CroppedImage;
			previewImagePictureEdit.BackgroundImage = FormatPreviewImage(m_theCroppedImage);
		}

		/// <summary>
		/// Adjust the crop image size based on the new size of the crop region.
		/// </summary>
		private void ResizeFormToCropControl()
		{
			if (m_cropImageDisplaySizeSet)
			{
				if (!CropImageDisplaySize.IsEmpty)
				{
					previewImagePictureEdit.Size = CropImageDisplaySize;
				}
			}
			else if (!imageCropControl1.CroppedImageSize.IsEmpty)
			{
				System.Drawing.Size croppedImageSize = imageCropControl1.CroppedImageSize;
				previewImagePictureEdit.Size = croppedImageSize;
			}
			// The preview sits to the right of the crop control, top-aligned. The form is the
			// content size plus the measured frame, no narrower than its minimum size, which holds the
			// buttons above and below the image (Mono does not keep a form to its minimum size).
			previewImagePictureEdit.Location = new System.Drawing.Point(imageCropControl1.Right + m_cropBorder, imageCropControl1.Top);
			System.Drawing.Size size = new System.Drawing.Size(imageCropControl1.Width + previewImagePictureEdit.Width + m_cropBorder, Math.Max(imageCropControl1.Height, previewImagePictureEdit.Height));
			base.Width = Math.Max(size.Width + m_xBorderSize, MinimumSize.Width);
			base.Height = size.Height + m_yBorderSize;
			imageGroupControl.ClientSize = size;
		}

		/// <summary>
		/// gets the string value of the ImageFormat
		/// </summary>
		/// <param name="ImageFormat"></param>
		/// <returns></returns>
		private string GetImageFormatString(System.Drawing.Imaging.ImageFormat ImageFormat)
		{
			// Any format not listed falls back to "JPG".
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
			{
				return "BMP";
			}
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
			{
				return "JPG";
			}
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
			{
				return "PNG";
			}
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
			{
				return "GIF";
			}
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
			{
				return "ICO";
			}
			if (ImageFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
			{
				return "TIF";
			}
			return "JPG";
		}

		/// <summary>
		/// Returns the size of a template image's crop area. A rotated image uses its bounding
		/// rectangle rotated back by its angle. A null image or any exception gives an empty size.
		/// </summary>
		public static System.Drawing.Size GetRotatedImageCropBounds(TemplateObjectImage templateImage)
		{
			System.Drawing.Size result = default(System.Drawing.Size);
			try
			{
				if (templateImage != null)
				{
					Rectangle rectangle = templateImage.BoundingRect;
					if (templateImage.Rotation != 0)
					{
						Rectangle croppedRotatedImageRect = UnitConverter.RotateRectangleAroundCenterpoint(-TemplateObjectImage.ImageRotationToDegrees(templateImage.Rotation), rectangle);
						return croppedRotatedImageRect.Size;
					}
					return templateImage.Size;
				}
				return result;
			}
			catch (Exception)
			{
				return result;
			}
		}

		/// <summary>
		/// Handles the Load event of the ImageCaptureForm control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void ImageCaptureForm_Load(object sender, EventArgs e)
		{
			// The gap between crop control and preview is taken from the designer layout at load
			// time. ResizeFormToCropControl reuses it.
			m_cropBorder = previewImagePictureEdit.Location.X - imageCropControl1.Right;
			showCropRegionCheckBox.Checked = CropImage;
			if (imageCropControl1.SourceImage != null)
			{
				LoadImage(imageCropControl1.SourceImage);
			}
			ResizeToScreen();
			captureImageButton.Visible = m_captureLib != null;
		}

		/// <summary>
		/// Handles the ImageEvent event of the m_captureLib control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:ELBETO.ImageCapture.ImageEventArgs"/> instance containing the event data.</param>
		private void m_captureLib_ImageEvent(IImageCaptureLib sender, ImageEventArgs e)
		{
			// The handler detaches after every event, success or not. Each click therefore
			// receives a single result.
			if (e.Result == CaptureResult.IMAGE_CAPT_SUCCESS)
			{
				OriginalImage = m_captureLib.TheImage;
			}
			((IASynchCaptureLib)m_captureLib).ImageEvent -= m_captureLib_ImageEvent;
		}

		private void captureImageButton_Click(object sender, EventArgs e)
		{
			if (m_captureLib == null)
			{
				return;
			}
			// The return value is used only for synchronous devices. Asynchronous ones deliver the
			// image through ImageEvent.
			bool captured = m_captureLib.CaptureImage();
			if (((IASynchCaptureLib)m_captureLib).IsAsycnronous)
			{
				if (m_captureLib != null && ((IASynchCaptureLib)m_captureLib).IsAsycnronous)
				{
					((IASynchCaptureLib)m_captureLib).ImageEvent += m_captureLib_ImageEvent;
				}
			}
			else if (captured)
			{
				OriginalImage = m_captureLib.TheImage;
			}
		}

		/// <summary>
		/// Handles the CropAreaChanged event of the imageCropControl1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void imageCropControl1_CropAreaChanged(object sender, EventArgs e)
		{
			// Any crop change replaces the cropped image, discarding earlier effects or auto-level
			// results.
			m_theCroppedImage = imageCropControl1.CroppedImage;
			previewImagePictureEdit.BackgroundImage = FormatPreviewImage(m_theCroppedImage);
			if (m_effectDialog != null)
			{
				m_effectDialog.SourceImage = m_theCroppedImage;
			}
			// While "set as default" is checked, the stored crop values follow every crop change.
			if (setCropSizeDefault.Checked)
			{
				setCropSizeDefault_CheckedChanged(sender, e);
			}
		}

		private void editImageButton_Click(object sender, EventArgs e)
		{
			ShowEffectsDialog();
		}

		/// <summary>
		/// Opens the dialog to allow the user to apply effects to the
		/// currently cropped image.
		/// </summary>
		private void ShowEffectsDialog()
		{
			ImageEffectsDialog imageEffectsDialog = null;
			if (imageEffectsDialog == null || imageEffectsDialog.IsDisposed)
			{
				imageEffectsDialog = new ImageEffectsDialog();
				m_effectDialog = imageEffectsDialog;
				imageEffectsDialog.SourceImage = imageCropControl1.CroppedImage;
				imageEffectsDialog.ImageModified += effectDialog_ImageModified;
			}
			// The effects dialog opens at the top of the screen, right of this form. It is clamped
			// so it never passes the screen's right edge.
			Rectangle bounds = Screen.GetBounds(this);
			if (base.Right + imageEffectsDialog.Width > bounds.Right)
			{
				imageEffectsDialog.Left = bounds.Right - imageEffectsDialog.Width;
			}
			else
			{
				imageEffectsDialog.Left = base.Right;
			}
			imageEffectsDialog.Top = 0;
			imageEffectsDialog.ShowDialog(this);
		}

		private void effectDialog_ImageModified(object sender, EventArgs e)
		{
			// Only an ImageEffectsDialog sender updates the image. Other senders are ignored.
			if (sender.GetType() == typeof(ImageEffectsDialog))
			{
				ImageEffectsDialog imageEffectsDialog = (ImageEffectsDialog)sender;
				m_theCroppedImage = imageEffectsDialog.ModifiedImage;
				previewImagePictureEdit.BackgroundImage = FormatPreviewImage(m_theCroppedImage);
			}
		}

		public event EventHandler ImageModified;

		private void RaiseImageModifiedEvent()
		{
			if (this.ImageModified != null)
			{
				this.ImageModified(this, new EventArgs());
			}
		}

		/// <summary>
		/// Applies any formatting to the passed in image before it is displayed
		/// in the preview image control.
		/// </summary>
		/// <param name="previewImage"></param>
		/// <returns></returns>
		private System.Drawing.Image FormatPreviewImage(System.Drawing.Image previewImage)
		{
			System.Drawing.Image oldPreview = previewImagePictureEdit.BackgroundImage;
			if (previewImage != null)
			{
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(previewImagePictureEdit.Width, previewImagePictureEdit.Height);
				System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle(System.Drawing.Point.Empty, previewImagePictureEdit.Size);
				// The image is fitted into the panel keeping its ratio and drawn from the top-left
				// corner. Suppose the image is 400x500 (ratio 0.8) and the panel 200x300: the
				// height becomes 250. With a 200x400 image (ratio 0.5) the height would be 400, so
				// the width becomes 150. The 0.5 added rounds to nearest.
				if (useAspectRatioCheckBox.Checked)
				{
					double aspectRatio = (float)previewImage.Width / (float)previewImage.Height;
					int fittedHeight = (int)((double)(float)previewImagePictureEdit.Width / aspectRatio + 0.5);
					if (fittedHeight <= rect.Height)
					{
						rect.Height = fittedHeight;
					}
					else
					{
						rect.Width = (int)((double)(float)rect.Height * aspectRatio + 0.5);
					}
				}
				graphics.DrawImage(previewImage, rect);
				graphics.Dispose();
				if (oldPreview != null)
				{
					oldPreview.Dispose();
				}
				return bitmap;
			}
			// With no cropped image the preview background is cleared.
			if (oldPreview != null)
			{
				oldPreview.Dispose();
			}
			return null;
		}

		/// <summary>
		/// Handles the Click event of the okButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void okButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			// Subscribers are notified while the dialog is still visible. The crop default is
			// saved only after hiding.
			RaiseImageModifiedEvent();
			Hide();
			SetCropValueToSettings();
		}

		/// <summary>
		/// Handles the Click event of the cancelButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Hide();
		}

		/// <summary>
		/// Handles the CheckedChanged event of the useAspectRatioCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void useAspectRatioCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			imageCropControl1.UseAspectRatio = useAspectRatioCheckBox.Checked;
		}

		/// <summary>
		/// Handles the CheckedChanged event of the showCropRegionCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void showCropRegionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Only a real difference is forwarded, to avoid re-entering the CropImage setter.
			if (showCropRegionCheckBox.Checked != CropImage)
			{
				CropImage = showCropRegionCheckBox.Checked;
			}
		}

		/// <summary>
		/// Handles the SizeChanged event of the imageCropControl1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
		private void imageCropControl1_SizeChanged(object sender, EventArgs e)
		{
			// This handler is also attached to the preview panel's SizeChanged, so resizing either
			// control relays out the form.
			ResizeFormToCropControl();
		}

		/// <summary>
		/// Writes "Key=Value|" pairs with a trailing separator, e.g.
		/// "X=92|Y=150|Width=183|Height=144|". The values are those captured at the last check or
		/// crop change.
		/// </summary>
		private void SetCropValueToSettings()
		{
			if (setCropSizeDefault.Checked)
			{
				var stringBuilder = new System.Text.StringBuilder();
				foreach (KeyValuePair<string, string> cropValue in cropValues)
				{
					stringBuilder.Append(cropValue.Key);
					stringBuilder.Append("=");
					stringBuilder.Append(cropValue.Value);
					stringBuilder.Append("|");
				}
				Config.Update("DefaultCropValue", stringBuilder.ToString());
			}
		}

		private void setCropSizeDefault_CheckedChanged(object sender, EventArgs e)
		{
			if (setCropSizeDefault.Checked)
			{
				System.Drawing.Point cropAreaLocation = imageCropControl1.CropAreaLocation;
				System.Drawing.Size cropAreaSize = imageCropControl1.CropAreaSize;
				cropValues = new Dictionary<string, string>();
				cropValues.Add("X", cropAreaLocation.X.ToString());
				cropValues.Add("Y", cropAreaLocation.Y.ToString());
				cropValues.Add("Width", cropAreaSize.Width.ToString());
				cropValues.Add("Height", cropAreaSize.Height.ToString());
			}
			else
			{
				// Unchecking clears the stored default at once, even if the dialog is later
				// cancelled.
				Config.Update("DefaultCropValue", "");
			}
		}

		private void btnAutoLevel_Click(object sender, EventArgs e)
		{
			// Startup and Shutdown bracket the LEADTOOLS work in this handler.
			RasterCodecs.Startup();
			new RasterCodecs();
			// Works on CroppedImage, so effects already applied are kept and levelled further.
			var img = new RasterImage(CroppedImage);
			int[] brightnessLevels = new int[3]
			{
				100,
				120,
				80
			};
			int[] contrastLevels = new int[3]
			{
				150,
				140,
				128
			};
			int[] hues = new int[3]
			{
				190,
				200,
				220
			};
			// The levels are applied in relative mode, and the result replaces the cropped image
			// and preview.
			RasterCommand command = new LightControlCommand(brightnessLevels, contrastLevels, hues, LightControlCommandType.Relative);
			command.Run(img);
			m_theCroppedImage = img.ConvertToGdiPlusImage();
			previewImagePictureEdit.BackgroundImage = FormatPreviewImage(m_theCroppedImage);
			img.Dispose();
			RasterCodecs.Shutdown();
		}

		private void rotateButton_Click(object sender, EventArgs e)
		{
			imageCropControl1.RotateImage();
		}
	}
}
