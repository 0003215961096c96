/*
 * Pairs a user ID with a finger number and a readable finger name. The two-argument constructor
 * derives the name from the number once, by switch. After that the number and the name are stored
 * separately. CompareTo orders records by user ID and then by finger number.
 */
using System;

namespace ELBETO.ImageCapture
{
   public class LumidigmUserRecord
    {
       private string m_strUserID;
       // right pinky = 9,
       // right ringr = 8,
       // right middle = 7,
       // right index = 6,
       // right thumb = 5, 
       
       // left pinky = 0,
       // left ringr = 1,
       // left middle = 2,
       // left index = 3,
       // left thumb = 4,
       private uint m_nFingerID;
       /// <summary>
       /// Display name set by SetStrFingerID or the FingerID setter; it is null after the
       /// parameterless constructor until one of these runs.
       /// </summary>
       private string m_strFinger;

       /// <summary>
       /// Leaves the user ID and finger name null and the finger number 0.
       /// </summary>
       public LumidigmUserRecord()
       {

       }

       public LumidigmUserRecord(string strUserID, uint nFingerID)
       {
           m_strUserID = strUserID;
           m_nFingerID = nFingerID;
           // Must run after m_nFingerID is assigned, since the name is derived from it; for
           // example, finger 6 gives "Right Index".
           SetStrFingerID();
       }

       public string UserID
       {
           get
           {
               return m_strUserID;
           }
           set
           {
               m_strUserID = value;
           }
       }

       public string FingerID
       {
           get 
           {
               return m_strFinger;
           }
           set
           {
               // Replaces only the name; GetFingerID still returns the stored number, so the two
               // can disagree after this setter is used.
               m_strFinger = value;
           }
       }

       public uint GetFingerID()
       {
           return m_nFingerID;
       }

       private void SetStrFingerID()
       {
           switch (m_nFingerID)
           {
               case (uint)0:
                   m_strFinger = "Left Pinky";
                   break;
               case (uint)1:
                   m_strFinger = "Left Ring";
                   break;
               case (uint)2:
                   m_strFinger = "Left Middle";
                   break;
               case (uint)3:
                   m_strFinger = "Left Index";
                   break;
               case (uint)4:
                   m_strFinger = "Left Thumb";
                   break;
               case (uint)5:
                   m_strFinger = "Right Thumb";
                   break;
               case (uint)6:
                   m_strFinger = "Right Index";
                   break;
               case (uint)7:
                   m_strFinger = "Right Middle";
                   break;
               case (uint)8:
                   m_strFinger = "Right Ring";
                   break;
               case (uint)9:
                   m_strFinger = "Right Pinky";
                   break;
               // Numbers above 9 get an empty name rather than an exception.
               default:
                   m_strFinger = "";
                   break;
           }
       }

       /// <summary>
       /// Compares user IDs with string.CompareTo and uses the finger number only on a tie, so
       /// ("A", 3) against ("A", 7) gives a negative result. obj must be a LumidigmUserRecord, and
       /// this record's UserID must not be null.
       /// </summary>
       public int CompareTo(object obj)
       {
           LumidigmUserRecord other = (LumidigmUserRecord)obj;
           int nCompared = m_strUserID.CompareTo(other.m_strUserID);
           if (nCompared == 0)
           {
               nCompared = m_nFingerID.CompareTo(other.m_nFingerID);
           }
           return nCompared;
       }
    }
}
