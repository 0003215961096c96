using ELBETO.AsureID.CardDesign;
using System;

namespace ELBETO.AsureID.CardDesign.Control
{
  internal class DesignObjectNodeInfo
  {
    private UInt32 m_guid;
    private AsCardSideControl m_cardSide;

    /// <summary>
    /// Returns the design object corresponding to this node if found in the
    /// associated card side. If not found (perhaps because the user cleared the design),
    /// this method returns null.
    /// </summary>
    internal AsDesignObjectDrawn DesignObject
    {
      get
      {
        DesignObjectInfo objInfo = m_cardSide.GetDesignObjectInfoByGuid(m_guid);
        // A missing identifier yields null rather than an exception.
        if( objInfo == null )
        {
          return null;
        }
        return objInfo.DesignObject;
      }
    }

    internal DesignObjectNodeInfo(AsCardSideControl cardSide, AsDesignObjectDrawn designObject)
    {
      m_cardSide = cardSide;
      // Only the identifier is kept, not the object, so the node never holds on to an element that
      // was removed; lookups go through the card side each time.
      m_guid = designObject.Guid;
    }
  }
}
