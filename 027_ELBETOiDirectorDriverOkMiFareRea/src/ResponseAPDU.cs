/*
 * Splits a received reply into data and the trailing two status bytes. Bytes before the last two
 * become Data, or Data is null when only the status arrived; fewer than two bytes raise a protocol
 * error. SW1 comes from the last byte and SW2 from the one before it. So for a reply ending 90 00,
 * SW1 is 0x00, SW2 is 0x90 and SW is 0x9000.
 */
using System;
using ELBETO.iDirector;

namespace ELBETO.iDirector.Driver.OkMiFareReader
{
  public class ResponseAPDU
  {
    public byte[] Data { get; private set; }

    public byte SW1 { get; private set; }

    public byte SW2 { get; private set; }

    public ushort SW => (ushort) ((SW2 << 8) | SW1);

    public ResponseAPDU(byte[] receiveBuf, uint len)
    {
      if (len < 2)
      {
        throw new DirExceptionLowLevelProtocolError();
      }
      if (len > 2)
      {
        Data = new byte[len - 2];
        Array.Copy(receiveBuf, Data, Data.Length);
      }
      else
      {
        Data = null;
      }
      SW1 = receiveBuf[len - 1];
      SW2 = receiveBuf[len - 2];
    }
  }
}
