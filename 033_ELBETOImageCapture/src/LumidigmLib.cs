/*
 * Drives USB fingerprint sensors through VCOMWrapper's V100 calls: it opens every attached device,
 * keeps the ones with PreProc_Available above zero in _sensorList keyed by device number, and
 * gives known product ids a display name in _deviceList under the same key. UpdateDeviceList is
 * the only path that fills both lists, so it must run before any capture; DeviceList runs it on
 * each read, while DeviceCount does not. The parameterless capture and match methods turn
 * DefaultDevice into a key and pass the matching LumidigmSensor to the per-sensor overloads. Those
 * arm a soft trigger and poll acquisition status until success, a latent print, a timeout or a
 * failed call, leaving results in TheImage or FingerprintTemplate. LumidigmSensor holds one opened
 * device's transport info, configuration and database group records, and classifies its sensor
 * type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ELBETO.ImageCapture.Properties;
using VCOMWrapper;

namespace ELBETO.ImageCapture
{
  /// <summary>
  /// Holds open device handles in _sensorList between calls; every capture runs on the calling
  /// thread inside a polling loop.
  /// </summary>
  public class LumidigmLib : IMultiDeviceImageCaptureLib, IImageCaptureLib, IASynchCaptureLib, IFingerprintCaptureLib
  {
    #region Constructor
    
    /// <summary>
    /// No device is opened here; both lists start empty from their field initializers until
    /// UpdateDeviceList runs.
    /// </summary>
    public LumidigmLib()
    {
    }

    #endregion

    #region IMultiDeviceImageCaptureLib Members

    /// <summary>
    /// Gets or sets the name of the default device.
    /// </summary>
    /// <value>The name of the default device.</value>
    public string DefaultDevice { get; set; }
    /// <summary>
    /// Gets the number of devices.
    /// </summary>
    /// <value>The device count.</value>
    public uint DeviceCount
    {
      // Reports the list as it was last filled, without rescanning, so it stays 0 until DeviceList
      // or UpdateDeviceList has run.
      get { return (uint) _deviceList.Count; }
    }
    /// <summary>
    /// Gets the list of devices.
    /// </summary>
    /// <value>The device list.</value>
    public ReadOnlyCollection<string> DeviceList
    {
      get
      {
        // Each read rescans, closing and reopening every sensor, so any LumidigmSensor taken
        // before this read holds a handle that has been closed.
        UpdateDeviceList();
        // ReadOnlyCollection wraps the sorted list's live Values view, so a later rescan changes
        // what an earlier returned collection shows.
        return new ReadOnlyCollection<string>(_deviceList.Values);
      }
    }
    /// <summary>
    /// Updates the device list - if implemented - this method would scan the systems for new devices.
    /// </summary>
    public void UpdateDeviceList()
    {
      // Every held device is closed before the lists are cleared, so each rescan starts with no
      // open handles; the transport info is passed by ref straight from the sensor's field.
      foreach (LumidigmSensor sensor in _sensorList.Values)
        VCOMWrapper.VCOMWrapper.V100_Close(ref sensor.m_V100DevTransInfo);
      _deviceList.Clear();
      _sensorList.Clear();
      try
      {
        // LoadSensors returns false when the count call fails or no devices are attached, and then
        // both lists stay empty.
        if (LoadSensors() == true)
        {
          foreach (LumidigmSensor sensor in _sensorList.Values)
          {
            // Only these four product ids get a name. A kept sensor with any other id stays in
            // _sensorList but cannot be chosen through DefaultDevice. Two sensors of one model
            // share a name: with devices 0 and 1 both reporting 8492, IndexOfValue finds index 0,
            // so device 0 is always the one used.
            switch (sensor.m_V100InterfaceConfigType.Product_Id)
            {
              case 8492:
                _deviceList.Add(sensor.m_nSensorID, "Lumidigm M30x");
                break;
              case 13348:
                _deviceList.Add(sensor.m_nSensorID, "Lumidigm V30x");
                break;
              case 65:
                _deviceList.Add(sensor.m_nSensorID, "Lumidigm M31x");
                break;
              case 33:
                _deviceList.Add(sensor.m_nSensorID, "Lumidigm V31x");
                break;
            }
          }
            
            
        }
      }
      catch (Exception e)
      {
        // Any exception is written to the console and swallowed, so the lists keep whatever was
        // added before the throw.
        Console.WriteLine(e.Message);
      }
    }


    /// <summary>
    /// Gets the type of the technology.
    /// </summary>
    /// <value>The type of the technology.</value>
    public ImageCaptureTechnologyType TechnologyType
    {
      get { return ImageCaptureTechnologyType.Lumidigm; }
    }
    /// <summary>
    /// Gets the image.
    /// </summary>
    /// <value>The image.</value>
    public Image TheImage { get; private set; }
    /// <summary>
    /// Captures the image.
    /// </summary>
    /// <returns></returns>
    public bool CaptureImage()
    {
      // Returns false without setting LastErrorMessage when DefaultDevice is null, empty or not
      // among the current display names.
      if (!string.IsNullOrEmpty(DefaultDevice))
        if (_deviceList.ContainsValue(DefaultDevice))
        {
          // IndexOfValue gives the position of the first entry with that name in key order, and
          // Keys at that position gives its device number. _sensorList uses the same keys, so the
          // lookup finds the sensor.
          uint i = _deviceList.Keys[_deviceList.IndexOfValue(DefaultDevice)];
          return CaptureImage(_sensorList[i]);
        }

      return false;
    }

    /// <summary>
    /// Captures the template dialog.
    /// </summary>
    /// <param name="parentWindow">The parent window.</param>
    /// <returns></returns>
    public bool CaptureTemplateDialog(IWin32Window parentWindow)
    {
      // The dialog gets the current device, mode, best-of-three flag and template. Its values are
      // copied back only on OK, so cancelling keeps the device, mode and flag as they were.
      using (FingerprintCaptureForm fpCaptureForm = new FingerprintCaptureForm())
      {
        fpCaptureForm.TemplateStyle = TemplateMode;
        fpCaptureForm.SelectedDeviceName = DefaultDevice;
        fpCaptureForm.UseBestOfThree = UseBestOfThree;
        fpCaptureForm.FingerprintTemplateBytes = FingerprintTemplate;
        if (fpCaptureForm.ShowDialog(parentWindow) == DialogResult.OK)
        {
          DefaultDevice = fpCaptureForm.SelectedDeviceName;
          TemplateMode = fpCaptureForm.TemplateStyle;
          FingerprintTemplate = fpCaptureForm.FingerprintTemplateBytes;
          UseBestOfThree = fpCaptureForm.UseBestOfThree;
          return true;
        }
        // Any result other than OK replaces the stored template with an empty array rather than
        // leaving the old one.
        FingerprintTemplate = new byte[0];
        return false;
      }
    }


    /// <summary>
    /// Captures the template.
    /// </summary>
    /// <returns></returns>
    public bool CaptureTemplate()
    {
      // Same name-to-key lookup as CaptureImage; the current TemplateMode decides which template
      // standard the sensor is set to.
      if (!string.IsNullOrEmpty(DefaultDevice))
        if (_deviceList.ContainsValue(DefaultDevice))
        {
          uint i = _deviceList.Keys[_deviceList.IndexOfValue(DefaultDevice)];
          return CaptureTemplate(_sensorList[i], TemplateMode);
        }

      return false;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is asycnronous.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is asycnronous; otherwise, <c>false</c>.
    /// </value>
    public bool IsAsycnronous
    {
      // Reports false because every capture blocks the caller until its polling loop ends.
      get { return false; }
    }
    /// <summary>
    /// Gets a value indicating whether this instance can set mode.
    /// </summary>
    /// <value><c>true</c> if this instance can set mode; otherwise, <c>false</c>.</value>
    public bool CanSetMode
    {
      get { return false; }
    }
    /// <summary>
    /// Gets the last error message.
    /// </summary>
    /// <value>The last error message.</value>
    public string LastErrorMessage { get; set; }
    /// <summary>
    /// Sets the a synch mode.
    /// </summary>
    public void SetASynchMode(bool ASynch)
    {
    }

    /// <summary>
    /// Occurs when [image event].
    /// </summary>
    public event ImageEventHandler ImageEvent;

    /// <summary>
    /// Cancels the capture.
    /// </summary>
    public void CancelCapture()
    {
    }

    /// <summary>
    /// Gets the name of the lib.
    /// </summary>
    /// <value>The name of the lib.</value>
    public string LibName
    {
      get { return "Lumidigm"; }
    }
    /// <summary>
    /// Gets the lib ID.
    /// </summary>
    /// <value>The lib ID.</value>
    public int LibID
    {
      get { return LUMIDIGM_LIB_ID; }
    }

    public const int LUMIDIGM_LIB_ID = 9;

    /// <summary>
    /// Gets or sets the template mode.
    /// </summary>
    /// <value>The template mode.</value>
    public TemplateType TemplateMode { get; set; }
    /// <summary>
    /// Gets or sets the fingerprint template.
    /// </summary>
    /// <value>The fingerprint template.</value>
    public byte[] FingerprintTemplate { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [use best of three].
    /// </summary>
    /// <value><c>true</c> if [use best of three]; otherwise, <c>false</c>.</value>
    public bool UseBestOfThree { get; set; }

    #endregion

    #region Object Overrides

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
      // Lets lists and combo boxes that show this object display the library name.
      return LibName;
    }

    #endregion


    #region Addtional Methods to Support Multiple Devices

    #region Constructor and member data


    /// <summary>
    /// Holds the last group number passed to SetWorkingGroupText.
    /// </summary>
    private uint _currentDbGroup;
    /// <summary>
    /// Keyed by USB device number from LoadSensors. The values own open device handles, which are
    /// closed at the start of the next rescan.
    /// </summary>
    readonly SortedList<uint, LumidigmSensor> _sensorList = new SortedList<uint, LumidigmSensor>();
    /// <summary>
    /// Shares keys with _sensorList but has entries only for the four known product ids; the value
    /// is the name DefaultDevice is matched against.
    /// </summary>
    readonly SortedList<uint, string> _deviceList = new SortedList<uint, string>();

    #endregion


    #region File and byte manipulation methods

    /// <summary>
    /// The bytes are copied as one block from Scan0, so the buffer must already be laid out like
    /// the locked bitmap's rows: Stride bytes per row and 3 bytes per pixel in blue, green, red
    /// order. It must also be no longer than Stride times height.
    /// </summary>
    private Bitmap ConvertBayerPatternBytesToRgbImage(byte[] bayerPatternBytes, int nNewWidth, int nNewHeight)
    {
      // Create a blank bitmap to copy the bytes to as it doesn't natively work
      var rgbBitmap = new Bitmap(nNewWidth, nNewHeight, PixelFormat.Format24bppRgb);
      // First create a system memory location from the bitmap object
      BitmapData filteredClassifierImageData = rgbBitmap.LockBits(new Rectangle(0, 0, rgbBitmap.Width, rgbBitmap.Height), ImageLockMode.WriteOnly, rgbBitmap.PixelFormat);


      // Copy the byte[] into the actual location occupied by the bitmap - effectively copying your data into the bitmap
      Marshal.Copy(bayerPatternBytes, 0, filteredClassifierImageData.Scan0, bayerPatternBytes.Length);



      // Ensure the changes are written back to the bitmap
      rgbBitmap.UnlockBits(filteredClassifierImageData);
      // Return the modified image
      return rgbBitmap;
    }

    /// <summary>
    /// Expands a one-byte-per-pixel grey buffer into three equal bytes per pixel. nChannel counts
    /// down from 3 and reaches 0 at output indexes 2, 5, 8 and so on; each time, it writes the next
    /// input byte into that index and the two before it. Example: width 2, height 1, input {10,
    /// 200} gives {10,10,10,200,200,200}. It reads exactly width*height input bytes.
    /// </summary>
    byte[] ConvertTo24BPP(byte[] image, int width, int height)
    {
      int bufferLen8BPP = width * height * 3; //3 is the number of channels
      var image8BPP = new byte[bufferLen8BPP];

      int nChannel = 3;
      uint newPos = 0;
      for (int cnt = 0; cnt < bufferLen8BPP; cnt++)
      {
        nChannel--;
        if (nChannel == 0)
        {
          image8BPP[cnt] = image[newPos];
          image8BPP[cnt - 1] = image[newPos];
          image8BPP[cnt - 2] = image[newPos];
          nChannel = 3;
          newPos += 1;
        }
      }
      return image8BPP;
    }


    /// <summary>
    /// Transposes a one-byte-per-pixel buffer. Output row v, column h is taken from input index v +
    /// h*height, because nChannel starts at v on each row and grows by height per column. Example:
    /// width 3, height 2, input {a,b,c,d,e,f} gives rows {a,c,e} and {b,d,f}. The caller's array is
    /// replaced through ref.
    /// </summary>
    void FlipAndRotate(ref byte[] image, int nNewWidth, int nNewHeight)
    {
      var image8BPPFlip = new byte[nNewWidth * nNewHeight];
      int nChannel = 0;
      for (int nVertCnt = 0; nVertCnt < nNewHeight; nVertCnt++)
      {
        for (int nHorzCnt = 0; nHorzCnt < nNewWidth; nHorzCnt++)
        {
          if (nHorzCnt == 0)
          {
            nChannel = nVertCnt;
          }
          else
          {
            nChannel = nChannel + nNewHeight;
          }
          image8BPPFlip[(nVertCnt * nNewWidth) + nHorzCnt] = image[nChannel];
        }
      }

      image = image8BPPFlip;
    }

    /// <summary>
    /// Builds a blue, green, red 24-bit buffer from a one-byte-per-pixel mosaic of 2x2 cells. The
    /// loops read y+1 and x+1 from each cell's top-left corner, so width and height must both be
    /// even or the reads run past the input.
    /// </summary>
    byte[] CreateColorImage(byte[] pImage, int nWidth, int nHeight)
    {
      byte[] pInpImage = pImage;

      var pOutImage = new byte[nWidth * nHeight * 3];
      int sizeX = nWidth;
      int sizeY = nHeight;
      int y, x;

      //Do the debayer inline to cut down on memory bandwidth
      {
        // Each colour plane is sized like the output and stores a pixel's value at index pixel*3,
        // the first slot of its triple. This lets the final loop read all three planes at one
        // index.
        var pRedOut = new byte[nWidth * nHeight * 3];
        var pBlueOut = new byte[nWidth * nHeight * 3];
        var pGreenOut = new byte[nWidth * nHeight * 3];

        //Start by copying all the pixels over into the right spot
        for (y = 0; y < sizeY; y += 2)
          for (x = 0; x < sizeX; x += 2)
          {
            // In each 2x2 cell the top-left byte is blue, the bottom-right is red, and the
            // top-right and bottom-left are green; each goes only to its own plane.
            pBlueOut[((y * sizeX) + x) * 3] = pInpImage[(y * sizeX) + x];
            pRedOut[(((y + 1) * sizeX) + (x + 1)) * 3] = pInpImage[((y + 1) * sizeX) + (x + 1)];
            pGreenOut[((y * sizeX) + x + 1) * 3] = pInpImage[(y * sizeX) + x + 1];
            pGreenOut[(((y + 1) * sizeX) + x) * 3] = pInpImage[((y + 1) * sizeX) + x];
          }

        //Now we need to replicate all the red and blue values to make the output map out, first start by replicating all the red pixels
        for (y = 0; y < sizeY; y += 2)
          for (x = 0; x < sizeX - 1; x += 2)
          {
            // Copies each cell's single red value into the cell's other three positions.
            pRedOut[((y * sizeX) + x) * 3] = pRedOut[(((y + 1) * sizeX) + x + 1) * 3];
            pRedOut[((y * sizeX) + x + 1) * 3] = pRedOut[(((y + 1) * sizeX) + x + 1) * 3];
            pRedOut[(((y + 1) * sizeX) + x) * 3] = pRedOut[(((y + 1) * sizeX) + x + 1) * 3];
          }

        //Now replicate all the blues in both directions by 1px
        for (y = 0; y < sizeY - 1; y += 2)
          for (x = 0; x < sizeX - 1; x += 2)
          {
            // Copies each cell's top-left blue into the other three positions.
            pBlueOut[(((y + 1) * sizeX) + x) * 3] = pBlueOut[((y * sizeX) + x) * 3];
            pBlueOut[((y * sizeX) + x + 1) * 3] = pBlueOut[((y * sizeX) + x) * 3];
            pBlueOut[(((y + 1) * sizeX) + x + 1) * 3] = pBlueOut[((y * sizeX) + x) * 3];
          }

        //Replicate the green going up
        for (y = 0; y < sizeY - 1; y += 2)
          for (x = 0; x < sizeX - 1; x += 2)
          {
            // Fills each cell's top-left green from the green directly below it in the same cell.
            pGreenOut[((y * sizeX) + x) * 3] = pGreenOut[(((y + 1) * sizeX) + x) * 3];
          }

        //Replicate the green going left to right
        for (y = 1; y < sizeY - 2; y += 2)
          for (x = 0; x < sizeX - 1; x += 2)
          {
            // For odd rows, fills the bottom-right position of each cell (where red sat) with the
            // green just below it, from the next cell down. The loop stops before the last odd
            // row, which the next loop covers.
            pGreenOut[((y * sizeX) + x + 1) * 3] = pGreenOut[(((y + 1) * sizeX) + x + 1) * 3];
          }

        //Fill in the bottom row
        for (x = 0; x < sizeX - 1; x += 2)
        {
          // The last row has no row beneath, so its odd columns take the green from the row above.
          pGreenOut[(((sizeY - 1) * sizeX) + x + 1) * 3] = pGreenOut[(((sizeY - 2) * sizeX) + x + 1) * 3];
        }

        //Now combine the three images together 
        int nChannelCnt = 3;
        // nChannelCnt reaches 0 at x = 2, 5, 8 and so on. Each time, the triple starting at x-2
        // gets blue, green and red in that order, the byte order a 24bpp bitmap expects.
        for (x = 0; x < (nWidth * nHeight * 3); x++)
        {
          nChannelCnt -= 1;
          if (nChannelCnt == 0)
          {
            pOutImage[x] = pRedOut[x - 2];
            pOutImage[x - 1] = pGreenOut[x - 2];
            pOutImage[x - 2] = pBlueOut[x - 2];
            nChannelCnt = 3;
          }
        }
      }

      return pOutImage;
    }

    /// <summary>
    /// Replaces each 3-byte pixel in place with the integer mean of its bytes: (30, 60, 91) sums to
    /// 181, and 181/3 gives 60, so the pixel becomes (60, 60, 60). The sum is at most 765, so it
    /// fits in an int before the cast, and the method returns true in every case.
    /// </summary>
    bool CreateGreyScaleImage(ref byte[] pImage, int nWidth, int nHeight)
    {
      uint nUin32Act = (uint) (nWidth * nHeight * 3);
      int nChannelCnt = 3;
      for (int nCnt = 0; nCnt < nUin32Act; nCnt++)
      {
        nChannelCnt -= 1;
        if (nChannelCnt == 0)
        {
          var nPixelVal = (byte) ((pImage[nCnt] + pImage[nCnt - 1] + pImage[nCnt - 2])/3);
          pImage[nCnt] = nPixelVal;
          pImage[nCnt - 1] = nPixelVal;
          pImage[nCnt - 2] = nPixelVal;
          nChannelCnt = 3;  
        }
      }
      return true;
    }

    void SetWorkingGroupText(uint dbGroupNum)
    {
      _currentDbGroup = dbGroupNum;
    }



    /// <summary>
    /// Saves the image as GIF into memory and decodes it back; GIF stores palettized 8-bit pixels,
    /// which is how the bit depth is reduced. Rewinding to position 0 lets decoding start at the
    /// header.
    /// </summary>
    public static Image ConvertTo8BppBitmap(Image image)
    {
      var ms = new MemoryStream();
      {
        image.Save(ms, ImageFormat.Gif);
        ms.Position = 0;

        // The stream is left open, and Image.FromStream needs it open for as long as the returned
        // image is used.
        return Image.FromStream(ms);
      }
    }

    #endregion


    #region Sensor methods

    /// <summary>
    /// Returns false only when the count call fails or reports zero devices. Otherwise it returns
    /// true even if no sensor was kept. Example: with three devices, where device 1 fails to open
    /// and device 2 reports PreProc_Available 0, only key 0 is added and the result is still true.
    /// </summary>
    bool LoadSensors()
    {
      uint nNumDevs = 0;
      if (VCOMWrapper.VCOMWrapper.V100_Get_Num_USB_Devices(ref nNumDevs) == 0)
      {
        if (nNumDevs == 0)
        {
          return false;
        }
        for (int i = 0; i < nNumDevs; i++)
        {
          var V100DevTransInfo = new VCOMWrapper.VCOMWrapper.V100_DEVICE_TRANSPORT_INFO();
          // The loop index becomes the device number passed to V100_Open, and later the key in
          // both lists and the sensor's m_nSensorID.
          V100DevTransInfo.DeviceNumber = (uint) i;
          VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES eErr;

          if ((eErr = VCOMWrapper.VCOMWrapper.V100_Open(ref V100DevTransInfo)) == 0)
          {
            VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE V100InterfaceConfigType =
              new VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE();
            VCOMWrapper.VCOMWrapper.V100_Get_Config(ref V100DevTransInfo, ref V100InterfaceConfigType);


            bool bSupportsID = true;
            // A V30x without ID support is still kept, with ID support marked off, and the scan
            // goes on to later device numbers.
            if ((V100InterfaceConfigType.Product_Id == 13348) && (V100InterfaceConfigType.ID_Rev == 0))
              bSupportsID =
                false; // We detected a V30x sensor without ID support


            // Only sensors reporting PreProc_Available above zero are kept. Others are closed at
            // once, so they never appear in either list.
            if (V100InterfaceConfigType.PreProc_Available > 0)
            {
              // Group records are read while the device is open and before the sensor object
              // exists; reading them switches the device's working database for each group in
              // turn.
              var dbGroupRecords = GetDBGroupRecords(V100DevTransInfo, bSupportsID, V100InterfaceConfigType);
              var pSensor = new LumidigmSensor((uint) i, V100DevTransInfo, V100InterfaceConfigType, bSupportsID,
                                               dbGroupRecords);
              _sensorList.Add((uint) i, pSensor);
            }
            else
              VCOMWrapper.VCOMWrapper.V100_Close(ref V100DevTransInfo);
          }
        }
      }
      else // Error retrieving number of USB devices
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Fetches a pointer to an array of per-group metrics along with the group count. It returns an
    /// empty array when the count is 0 or the sensor lacks ID support. Otherwise it copies the
    /// metrics out, releases the buffer, then visits each group to read its metrics and user
    /// records.
    /// </summary>
    LumidigmGroupRecord[] GetDBGroupRecords(
        VCOMWrapper.VCOMWrapper.V100_DEVICE_TRANSPORT_INFO V100DevTransInfo,
        bool bSupportsID,
        VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE V100InterfaceConfigType)
    {
      IntPtr pMetrics = IntPtr.Zero;
      uint nGroupCount = 0;

      VCOMWrapper.VCOMWrapper.V100_ID_Get_System_Metrics(ref V100DevTransInfo, out pMetrics,
                                                         ref nGroupCount);

      if (nGroupCount == 0 || !bSupportsID)
        return new LumidigmGroupRecord[0];

      var pDBGroupRecords = new LumidigmGroupRecord[nGroupCount];
      // For each DB group get the group details and users details
      var DbMetrics = new VCOMWrapper.VCOMWrapper.MX00_DB_METRICS[nGroupCount];
      int nOffset = 0;

      #region Populate DB Metrics array

      for (var i = 0; i < nGroupCount; i++)
      {
        // Each struct sits straight after the previous one in the buffer, so with a marshalled
        // size S, struct i is read from pMetrics plus i*S (the third at 2S).
        var ptr = new IntPtr(pMetrics.ToInt64() + nOffset);
        nOffset += Marshal.SizeOf(DbMetrics[i]);
        DbMetrics[i] =
            (VCOMWrapper.VCOMWrapper.MX00_DB_METRICS)
            Marshal.PtrToStructure(ptr, typeof (VCOMWrapper.VCOMWrapper.MX00_DB_METRICS));
      }

      #endregion

      // The release comes only after every struct has been copied into DbMetrics; PtrToStructure
      // makes managed copies, so DbMetrics stays valid after the buffer is freed.
      VCOMWrapper.VCOMWrapper.V100_ID_Release_System_Metrics(ref V100DevTransInfo, pMetrics);
      GC.KeepAlive(pMetrics);


      #region Populate group record and type into DBGroupRecords

      for (var j = 0; j < nGroupCount; j++)
      {
        // Each group is made the working database, and the method waits for the device to finish
        // before V100_ID_Get_DB_Metrics, so the metrics and user records read next belong to that
        // group.
        VCOMWrapper.VCOMWrapper.V100_ID_Set_Working_DB(ref V100DevTransInfo, DbMetrics[j].nGroupID);
        WaitForOperationCompletion(ref V100DevTransInfo, V100InterfaceConfigType, null);

        #region Populate LumidigmUserRecord

        LumidigmUserRecord[] userRecords;

        var DbMetric = new VCOMWrapper.VCOMWrapper.MX00_DB_METRICS();

        var v100_error_codes = VCOMWrapper.VCOMWrapper.V100_ID_Get_DB_Metrics(ref V100DevTransInfo, ref DbMetric, true);

        // When no fingers are enrolled, a single placeholder record stands in, so every group's
        // user array holds at least one entry.
        if (DbMetric.nCurEnrolledUserFingers <= 0)
        {
          userRecords = new LumidigmUserRecord[1];
          userRecords[0] = new LumidigmUserRecord("No Users enrolled", 0x2A);
        }
        else
        {
          // One record per enrolled finger, fetched by index i. Each fetch gets
          // nInstancesPerFinger template buffers of 2048 bytes for the device to fill, but only
          // the user ID and finger number are kept.
          userRecords = new LumidigmUserRecord[DbMetric.nCurEnrolledUserFingers];

          for (short i = 0; i < DbMetric.nCurEnrolledUserFingers; i++)
          {
            var userRecord = new VCOMWrapper.VCOMWrapper.MX00_ID_USER_RECORD();
            userRecord.nGroupID = DbMetric.nGroupID;
            VCOMWrapper.VCOMWrapper.MX00_TEMPLATE_INSTANCE[] TemplateInstances = new VCOMWrapper.VCOMWrapper.MX00_TEMPLATE_INSTANCE[DbMetric.nInstancesPerFinger];
            for (int k = 0; k < DbMetric.nInstancesPerFinger; k++)
              TemplateInstances[k].p378Template = new byte[2048];

            VCOMWrapper.VCOMWrapper.V100_ID_Get_User_Record(ref V100DevTransInfo, i, ref userRecord, TemplateInstances);
            userRecords[i] = new LumidigmUserRecord(userRecord.szUserID, userRecord.nFinger);
          }
        }
        #endregion
        // The DB_METRICS returned for the group now set as working database are wrapped with its
        // user records into the group's slot.
        pDBGroupRecords[j] = new LumidigmGroupRecord(new LumidigmDbMetric(DbMetric), userRecords, false);
      }

      #endregion

      return pDBGroupRecords;
    }


    /// <summary>
    /// Polls operation status every 100 ms with no time limit. It returns a general error if the
    /// status call fails, and otherwise the device's nParameter once the mode is complete or error.
    /// In acquisition mode with one of the listed statuses, it fetches the native image on each
    /// pass and offers it to the callback; with a null callback the image is still fetched. Any
    /// other status or mode keeps the loop going.
    /// </summary>
    VCOMWrapper.VCOMWrapper.V100_OP_ERROR WaitForOperationCompletion(
      ref VCOMWrapper.VCOMWrapper.V100_DEVICE_TRANSPORT_INFO pDev,
      VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE V100InterfaceConfigType,
      IDCallbackDelegate callbackFunc)
    {
      var status = new VCOMWrapper.VCOMWrapper.V100_OP_STATUS();

      while (true)
      {
        VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES err = VCOMWrapper.VCOMWrapper.V100_Get_OP_Status(ref pDev, ref status);

        if (err != 0)
        {
          return VCOMWrapper.VCOMWrapper.V100_OP_ERROR.OP_ERROR_GENERAL_ERROR;
        }

        switch (status.nMode)
        {
          case VCOMWrapper.VCOMWrapper.V100_OP_MODE.OP_ACQUISITION:
            switch (status.eAcqStatus)
            {
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDLE:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ARMED:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_TRIGGER_RECEIVED:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_CAPTURE_IN_PROGRESS:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_IN_PROGRESS:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_SUCCEEDED:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_FAILED:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_DELETE_SUCCEEDED:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDENTIFICATION_IN_PROGRESS:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_MATCH_COMPLETE:
              case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_COMMAND_STALLED:
              // The operation is still in progress, so we just need to return to the top of the while loop to keep waiting.
              // In this case, we need not do anything, but fetch the image from the sensor so we can update the image on the screen
                uint bufferSize = 0;
                // The native image is one byte per pixel, Native_Image_Size_X by
                // Native_Image_Size_Y.
                var buffer =
                    new byte[V100InterfaceConfigType.Native_Image_Size_X * V100InterfaceConfigType.Native_Image_Size_Y];
                if (
                    VCOMWrapper.VCOMWrapper.V100_Get_Image(ref pDev, VCOMWrapper.VCOMWrapper.V100_IMAGE_TYPE.IMAGE_TYPE_NATIVE, buffer,
                                                          ref bufferSize) == VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
                {
                  if (callbackFunc != null &&
                      callbackFunc(buffer, V100InterfaceConfigType.Native_Image_Size_X,
                                   V100InterfaceConfigType.Native_Image_Size_Y, 1, 0,
                                   VCOM_BIO_STATUS_TYPE.STATUS_PD_IMAGE, new VCOMWrapper.VCOMWrapper.MX00_ID_RESULT(),
                                   VCOMWrapper.VCOMWrapper.V100_OP_ERROR.OP_SUCCESS,
                                   status.eAcqStatus, status.nParameter) == -2)
                  {
                    // A callback result of -2 re-arms the trigger with the default mode and waits
                    // again. The nested wait passes a null callback, so it cannot re-arm a second
                    // time.
                    VCOMWrapper.VCOMWrapper.V100_Arm_Trigger(ref pDev, default(VCOMWrapper.VCOMWrapper.V100_TRIGGER_MODE));
                    return WaitForOperationCompletion(ref pDev, V100InterfaceConfigType, null);
                  }
                }
                break;
              default:
                // This is an error, so we return
                break;
            }
            break;
          // On completion, the callback is told once, with a null image and the result code,
          // before that code is returned.
          case VCOMWrapper.VCOMWrapper.V100_OP_MODE.OP_COMPLETE:
            if (callbackFunc != null)
            {
              callbackFunc(null, 0, 0, 0, 0, VCOM_BIO_STATUS_TYPE.STATUS_PD_IMAGE,
                           new VCOMWrapper.VCOMWrapper.MX00_ID_RESULT(), (VCOMWrapper.VCOMWrapper.V100_OP_ERROR) status.nParameter,
                           status.eAcqStatus, status.nParameter);
            }
            return (VCOMWrapper.VCOMWrapper.V100_OP_ERROR) status.nParameter;
          case VCOMWrapper.VCOMWrapper.V100_OP_MODE.OP_ERROR:
            return (VCOMWrapper.VCOMWrapper.V100_OP_ERROR) status.nParameter;
          default:
            break;
        }
        Thread.Sleep(100);
      }
    }

    #endregion
    
    
    #region Capture Operations


    /// <summary>
    /// Sets the command timeout, arms a soft trigger, then polls every 10 ms. On success it reads
    /// the composite image, expands it to 24 bits, wraps it in a bitmap and stores an 8-bit GIF
    /// copy in TheImage. A latent print or a timeout sets a message and returns false. Statuses not
    /// handled by the switch, such as capture in progress, fall to default and keep polling.
    /// </summary>
    public bool CaptureImage(LumidigmSensor sensor)
    {
      VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS;
      VCOMWrapper.VCOMWrapper.V100_INTERFACE_COMMAND_TYPE command = new VCOMWrapper.VCOMWrapper.V100_INTERFACE_COMMAND_TYPE();

      v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Get_Cmd(ref sensor.m_V100DevTransInfo, ref command);
      // The current command block is read first and written back with only TimeOut changed, so the
      // device's other command settings stay as they were.
      command.TimeOut = 15;

      v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Set_Cmd(ref sensor.m_V100DevTransInfo, ref command);
      VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE acqStatus = VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ARMED;
      //   Acq status for peeking in loop

      v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Arm_Trigger(ref sensor.m_V100DevTransInfo, VCOMWrapper.VCOMWrapper.V100_TRIGGER_MODE.TRIGGER_MODE_SOFT);
      if (v100ReturnCode != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
      {
        return false;
      }

      while (true)
      {
        System.Threading.Thread.Sleep(10);

        // A failed status call ends the capture with false and leaves LastErrorMessage as it was.
        v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Get_Acq_Status(ref sensor.m_V100DevTransInfo, ref acqStatus);
        if (v100ReturnCode != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
        {
          return false;
        }

        uint pImageSize = 0;
        var pNativeImage = new byte[sensor.m_V100InterfaceConfigType.Native_Image_Size_X * sensor.m_V100InterfaceConfigType.Native_Image_Size_Y];
        
        // A failure fetching the native image also ends the capture with false, even while the
        // finger is still being scanned.
        v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Get_Image(ref sensor.m_V100DevTransInfo, VCOMWrapper.VCOMWrapper.V100_IMAGE_TYPE.IMAGE_TYPE_NATIVE, pNativeImage, ref pImageSize);
        if (v100ReturnCode != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
        {
          return false;
        }
          
        switch (acqStatus)
        {
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDLE:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ARMED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_TRIGGER_RECEIVED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_IN_PROGRESS:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_SUCCEEDED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_FAILED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_DELETE_SUCCEEDED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDENTIFICATION_IN_PROGRESS:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_MATCH_COMPLETE:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_COMMAND_STALLED:
            break; // Do nothing, the sensor is still processing
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_CAPTURE_SUCCEEDED:
            {
            try
            {
              int nCompositeWidth = 0;
              int nImageWidth = sensor.m_V100InterfaceConfigType.Composite_Image_Size_X;
              int nImageHeight = sensor.m_V100InterfaceConfigType.Composite_Image_Size_Y;
              uint bufferSize = 0;
              // The composite buffer holds one byte per pixel, Composite_Image_Size_X by
              // Composite_Image_Size_Y, the same sizes passed on to ConvertTo24BPP.
              var pruvComposite8bppBuff = new byte[sensor.m_V100InterfaceConfigType.Composite_Image_Size_X * sensor.m_V100InterfaceConfigType.Composite_Image_Size_Y];
              v100ReturnCode = VCOMWrapper.VCOMWrapper.V100_Get_Composite_Image(ref sensor.m_V100DevTransInfo, pruvComposite8bppBuff, ref nCompositeWidth, ref bufferSize);       // 8Bpp grey scale composite image

              if (v100ReturnCode == VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
              {
                // Example: a 2x1 composite {10, 200} becomes {10,10,10,200,200,200}, is copied
                // into a 24bpp bitmap, and is then reduced to 8 bits through GIF.
                byte[] compImg24bpp = ConvertTo24BPP(pruvComposite8bppBuff, nImageWidth, nImageHeight); // Converts 8Bpp grey scale image to 24Bpp image
                if (compImg24bpp != null)
                {
                  var bmp = ConvertBayerPatternBytesToRgbImage(compImg24bpp, nImageWidth, nImageHeight);

                  TheImage = ConvertTo8BppBitmap(bmp);
                  return true;
                }

                LastErrorMessage = Resources.ErrorConvertingImageTo8Bpp;
                return false;
              }
              else // Error getting the composited image
              {
                LastErrorMessage = Resources.UnknownFingerprintCaptureError + v100ReturnCode.ToString();
                return false;
              }
            }
            catch (Exception ex)
            {
              LastErrorMessage = ex.Message;
              return false;
            }
            }
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_LATENT_FINGERPRINT_DETECTED:
            LastErrorMessage = Resources.LatentFingerprintDetectedError;
            return false;
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_TIMEOUT:
            LastErrorMessage = Resources.TimeoutErrorFingerprintCapture;
            return false;
          default:
            break;
        }
      }
    }

    /// <summary>
    /// Captures the template.
    /// </summary>
    /// <param name="sensor">The sensor.</param>
    /// <param name="templateStyle">The template style.</param>
    /// <returns></returns>
    public bool CaptureTemplate(LumidigmSensor sensor, TemplateType templateStyle)
    {
      // Reads the device's command block, changes only TimeOut, and writes it back, as
      // CaptureImage does.
      VCOMWrapper.VCOMWrapper.V100_INTERFACE_COMMAND_TYPE command = new VCOMWrapper.VCOMWrapper.V100_INTERFACE_COMMAND_TYPE();
      VCOMWrapper.VCOMWrapper.V100_Get_Cmd(ref sensor.m_V100DevTransInfo, ref command);
      command.TimeOut = 15;
      VCOMWrapper.VCOMWrapper.V100_Set_Cmd(ref sensor.m_V100DevTransInfo, ref command);

      // Layered_ANSI selects the first four-byte option value; every other TemplateType selects
      // the second.
      byte[] dwResult = templateStyle == TemplateType.Layered_ANSI ?
          new byte[] { 0x01, 0x00, 0x00, 0x00 } :
          new byte[] { 0x02, 0x00, 0x00, 0x00 };

      var err = VCOMWrapper.VCOMWrapper.V100_Set_Option(ref sensor.m_V100DevTransInfo,
                                                       VCOMWrapper.VCOMWrapper.V100_OPTION_TYPE.OPT_TYPE_MINUTIA_STANDARD, dwResult, 4);
      if (err != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
      {
        // The message names the requested style and the device error, separated by a blank line.
        LastErrorMessage = Resources.ErrorChangingTemplateStyle + " " + templateStyle +
                           Environment.NewLine + Environment.NewLine + err;
        return false;
      }

      // The trigger is armed only after the template standard has been set, so the capture uses
      // the standard just chosen.
      VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE acqStatus = VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ARMED;   //Acq status for peeking in loop
      if (VCOMWrapper.VCOMWrapper.V100_Arm_Trigger(ref sensor.m_V100DevTransInfo, VCOMWrapper.VCOMWrapper.V100_TRIGGER_MODE.TRIGGER_MODE_SOFT)
          != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
      {
        return false;
      }

      while (true)
      {
        Thread.Sleep(10);
        if (VCOMWrapper.VCOMWrapper.V100_Get_Acq_Status(ref sensor.m_V100DevTransInfo, ref acqStatus)
            != VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
        {
          return false;
        }

        switch (acqStatus)
        {
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDLE:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ARMED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_TRIGGER_RECEIVED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_IN_PROGRESS:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_SUCCEEDED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_ENROLLMENT_FAILED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_DELETE_SUCCEEDED:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_IDENTIFICATION_IN_PROGRESS:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_MATCH_COMPLETE:
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_COMMAND_STALLED:
            break;    // The operation is still in progress - need to do nothing but keep pumping messages until it is done
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_CAPTURE_SUCCEEDED:
            try
            {
              // The device writes the real template length back into templateSize, and
              // Array.Resize trims the array to it: a reported 612 gives a 612-byte
              // FingerprintTemplate.
              uint templateSize = 2048; // Maximum possible size of template any style
              var templateBytes = new byte[templateSize];

              var v100_error_code = VCOMWrapper.VCOMWrapper.V100_Get_Template(ref sensor.m_V100DevTransInfo, templateBytes, ref templateSize);

              if (v100_error_code == VCOMWrapper.VCOMWrapper.V100_GENERAL_ERROR_CODES.V100_GENERAL_SUCCESS)
              {
                Array.Resize(ref templateBytes, (int) templateSize);
                FingerprintTemplate = templateBytes;

                return true;
              }

              LastErrorMessage = Resources.UnknownFingerprintCaptureError + v100_error_code.ToString();
              return false;
            }
            catch (Exception ex)
            {
              LastErrorMessage = ex.Message;
              return false;
            }
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_LATENT_FINGERPRINT_DETECTED:
            LastErrorMessage = Resources.LatentFingerprintDetectedError;
            return false;
          case VCOMWrapper.VCOMWrapper.V100_ACQ_STATUS_TYPE.ACQ_STATUS_TIMEOUT:
            LastErrorMessage = Resources.TimeoutErrorFingerprintCapture;
            return false;
          default:
            break;
        }
      }
    }


    /// <summary>
    /// Matches the templates.
    /// </summary>
    /// <param name="template1">The template1.</param>
    /// <param name="template2">The template2.</param>
    /// <returns></returns>
    public uint MatchTemplates(byte[] template1, byte[] template2)
    {
      // Returns 0 when DefaultDevice names no current sensor, the same value a zero match score
      // would give.
      if (!string.IsNullOrEmpty(DefaultDevice))
        if (_deviceList.ContainsValue(DefaultDevice))
        {
          uint i = _deviceList.Keys[_deviceList.IndexOfValue(DefaultDevice)];
          return MatchTemplates(_sensorList[i], template1, template2);
        }

      return (0);
    }

    /// <summary>
    /// Matches the templates.
    /// </summary>
    /// <param name="sensor">The sensor.</param>
    /// <param name="template1">The template1.</param>
    /// <param name="template2">The template2.</param>
    /// <returns></returns>
    public uint MatchTemplates(LumidigmSensor sensor, byte[] template1, byte[] template2)
    {
      // matchScore starts at 0 and is returned as V100_Match leaves it; the call's status is not
      // part of the result. A null template throws when its Length is read.
      uint matchScore = 0;
      VCOMWrapper.VCOMWrapper.V100_Match(ref sensor.m_V100DevTransInfo, template1, (uint) template1.Length, template2,
                                        (uint) template2.Length,
                                        ref matchScore);

      return (matchScore);
    }

    #endregion

    #endregion
  }

  /// <summary>
  /// Class to hold information about the sensor.
  /// </summary>
  public class LumidigmSensor
    {
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="LumidigmSensor"/> class.
    /// </summary>
    /// <param name="nSensorID">The n sensor ID.</param>
    /// <param name="V100DevTransInfo">The v100 dev trans info.</param>
    /// <param name="V100InterfaceConfigType">Type of the v100 interface configuration.</param>
    /// <param name="sensorSupportsID">if set to <c>true</c> [sensor supports ID].</param>
    /// <param name="dbGroupRecords">The db group records.</param>
    public LumidigmSensor(uint nSensorID,
                          VCOMWrapper.VCOMWrapper.V100_DEVICE_TRANSPORT_INFO V100DevTransInfo,
                          VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE V100InterfaceConfigType,
                          bool sensorSupportsID,
                          LumidigmGroupRecord[] dbGroupRecords)
    {
      // Arguments are stored as given. The product id then sets m_sensorType; an id outside the
      // switch keeps UNKNOWN from the field initializer.
      m_nSensorID = nSensorID;
      m_V100DevTransInfo = V100DevTransInfo;
      m_V100InterfaceConfigType = V100InterfaceConfigType;
      m_bSensorSupportsID = sensorSupportsID;
      m_DBGroupRecords = dbGroupRecords;

      switch (V100InterfaceConfigType.Product_Id)
      {
        case 8492:
          m_sensorType = SensorType.M30X;
          break;
        case 13348:
          // For product id 13348, a Firmware_Rev of 9539 or above gives V30X_ID, while 9538 or
          // below gives V30X.
          if(V100InterfaceConfigType.Firmware_Rev > 9538)
            m_sensorType = SensorType.V30X_ID;
          else
            m_sensorType = SensorType.V30X;
          break;
        case 65:
          m_sensorType = SensorType.M31X;
          break;
        case 33:
          m_sensorType = SensorType.V31X;
          break;
      }
    }


    #endregion

    #region Properties

    /// <summary>
    /// This is a public field rather than a property because LumidigmLib passes it by ref to every
    /// wrapper call, so the wrapper can update the stored transport info in place.
    /// </summary>
    public VCOMWrapper.VCOMWrapper.V100_DEVICE_TRANSPORT_INFO m_V100DevTransInfo;
    public VCOMWrapper.VCOMWrapper.V100_INTERFACE_CONFIGURATION_TYPE m_V100InterfaceConfigType;
    /// <summary>
    /// Equals the device number used when the sensor was opened, and matches its key in both of
    /// LumidigmLib's lists.
    /// </summary>
    public uint m_nSensorID;
    public bool m_bSensorSupportsID;
    /// <summary>
    /// One entry per database group, or empty when the sensor has no ID support or reports no
    /// groups.
    /// </summary>
    public LumidigmGroupRecord[] m_DBGroupRecords;

    public SensorType m_sensorType = SensorType.UNKNOWN;

    /// <summary>
    /// Values are fixed explicitly, so adding a type should not renumber the existing ones.
    /// </summary>
    public enum SensorType
    {
      M30X = 0,
      V30X = 1,
      V30X_ID = 2,
      M31X = 3,
      V31X = 4,
      UNKNOWN = 5
    }
    #endregion
  }
}
