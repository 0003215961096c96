/*
 * Holds an application ID and an image index behind plain get/set properties. ImageIndex is
 * virtual, so a derived type can supply its own index.
 */
namespace ELBETO.AsureID.Common
{
  public class BaseApplicationTagInfo : IImageIndexor, IApplicationContainer
  {
    private uint _appID;
    private int _imageIndex;

    public BaseApplicationTagInfo(uint appID, int imageIndex)
    {
      this.AppID = appID;
      this.ImageIndex = imageIndex;
    }

    public uint AppID
    {
      get { return _appID; }
      set { _appID = value; }
    }

    public virtual int ImageIndex
    {
      get { return _imageIndex; }
      set { _imageIndex = value; }
    }
  }
}
