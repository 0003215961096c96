/*
 * Device driver that opens a MiFare card on the configured PC/SC reader port and works out its
 * card type before use. Open creates an OkMiFareReader, connects it, reads the card serial number
 * and the ATR, and classifies the card from those bytes. Only a recognised type reaches InitCard;
 * anything else raises DirExceptionVolumeTypeWrong. Close disconnects, and SupportedPorts lists
 * the active readers.
 */
using System;
using System.Reflection;
using System.Resources;
using ELBETO.iDirector;
using MiFareReaderDriver;
using ELBETO.iDirector.Driver.OKiClassReader;

namespace ELBETO.iDirector.Driver.OkMiFareReader
{
  public class OkDriver:MiFareReaderDriver.Driver
  {
    public OkDriver()
    {
      // Loads the localized strings resource embedded in this driver's assembly.
      m_resMan = new ResourceManager("ELBETO.iDirector.Driver.OkMiFareReader.strings", Assembly.GetAssembly(GetType()));
    }
    public override void Open()
    {
      Reader = new OkMiFareReader();
      Reader.Connect(Port);
      m_sn = Reader.ReadCSN();
      MiFareCardType type;
      var atr = OkReader.ReadATR();
      // A six-byte ATR means DesFire when it matches the listed bytes exactly, or when the card
      // serial number is seven bytes long. Otherwise the card is rejected.
      if (atr.Length == 6)
      {
        if (atr[0] == 0x3B && atr[1] == 0x81 && atr[2] == 0x80 && atr[3] == 0x01 && atr[4] == 0x80 && atr[5] == 0x80)
        {
          type = MiFareCardType.DesFire;
        }
        else if (m_sn.Length == 7)
        {
          type = MiFareCardType.DesFire;
        }
        else
        {
          throw new DirExceptionVolumeTypeWrong();
        }
      }
      else if (atr.Length > 14 && atr[13] == 0x00)
      {
        if (atr[14] == 0x01)
        {
          type = MiFareCardType.MiFare1K;
        }
        else if (atr[14] == 0x02)
        {
          type = MiFareCardType.MiFare4K;
        }
        else if (atr[14] == 0x03)
        {
          type = MiFareCardType.MiFareLight;
        }
        else if (atr[14] == 0x37)
        {
          type = MiFareCardType.MiFare4K;
        }
        else
        {
          throw new DirExceptionVolumeTypeWrong();
        }
      }
      else
      {
        throw new DirExceptionVolumeTypeWrong();
      }
      // The card type is set last, only after connection and identification have succeeded.
      OkReader.InitCard(type);
    }

    public override void Close()
    {
      try
      {
        // false is passed as bLeaveCard to the reader's Disconnect.
        Reader.Disconnect(false);
      }
      catch (Exception)
      {
        // Ignore any exceptions, we're closing down anyway.
      }
    }


    public override void Flush()
    {
    }

    public override string[] SupportedPorts
    {
      get
      {
        // A temporary PCSC instance with zero poll and command timeouts is used only for the
        // listing and is disposed afterwards.
        using (var pcsc = new PCSC())
        {
          return pcsc.GetActiveReaders(false, 0, 0);
        }
      }
    }

    /// <summary>
    /// Card serial number read during Open; its length feeds the DesFire check.
    /// </summary>
    internal byte[] m_sn;
    /// <summary>
    /// The base driver holds Reader as a general reader type. This cast gives access to ReadATR and
    /// InitCard, and is null if Reader holds another reader type.
    /// </summary>
    private OkMiFareReader OkReader { get { return Reader as OkMiFareReader; } }
  }
}
