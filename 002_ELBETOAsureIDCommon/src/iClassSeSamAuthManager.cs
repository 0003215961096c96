/*
 * Checks user credentials and manages SAM authentication entries per engine ID through the DA
 * tables. An entry's Dirty flag separates the unlock users from the rest. DirtyEncoder sets the
 * flag on every entry of an engine, and ListUnlockUsers returns only entries where it is clear.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.AppData;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.Common
{
  public class iClassSeSamAuthManager : ISamAuthManager
  {
    #region IAuthentication implementation

    public bool ValidateUser(string userID, string pwd)
    {
      // Windows-account users are checked through UserAuthentication; other users by direct
      // comparison with the stored password. An unknown user or any exception gives false.
      try
      {
        User user = DA.User.Get(userID);
        if (user != null)
        {
          if (user.UseWindowsAuthentication)
          {
            String domain = String.Empty;
            if (UserAuthentication.IsUserValid(userID, ref domain) && UserAuthentication.Authenticate(userID, "", pwd))
            {
              return true;
            }
          }
          else if (user.Password == pwd)
          {
            return true;
          }
        }
      }
      catch (Exception)
      {
        return false;
      }

      return false;
    }
    #endregion 

    public ISamAuthEntry GetByEngineIdAndUserName(string engineID, string username)
    {
      SamAuthData user = new SamAuthData(engineID, username);
      // The constructor loads by engine and user name. ID 0 is taken as no stored entry, so null
      // is returned.
      if (user.ID != 0)
      {
        return user;
      }

      return null;
    }

    public ISamAuthEntry CreateNewSamAuthEntry(string engineID, string username)
    {
      return new SamAuthData(engineID, username);
    }

    public List<ISamAuthEntry> ListAll()
    {
      return DA.SamAuthData.GetList();
    }

    public List<ISamAuthEntry> ListByEncoder(string engineID)
    {
      return DA.SamAuthData.GetByEngineID(engineID);
    }

    public List<ISamAuthEntry> ListUnlockUsers(string engineID)
    {
      List<ISamAuthEntry> unlockUsers = new List<ISamAuthEntry>();
      foreach (ISamAuthEntry ent in DA.SamAuthData.GetByEngineID(engineID))
      {
        // Entries flagged by DirtyEncoder are left out.
        if (!ent.Dirty)
        {
          unlockUsers.Add(ent);
        }
      }

      return unlockUsers;
    }

    public List<ISamAuthEntry> ListByUser(string userName)
    {
      return DA.SamAuthData.GetByUser(userName);
    }

    public void DirtyEncoder(string engineID)
    {
      foreach (ISamAuthEntry ent in DA.SamAuthData.GetByEngineID(engineID))
      {
        ent.Dirty = true;
        // Each entry is saved as soon as it is flagged.
        ent.Save();
      }
    }

    public int Count()
    {
      return ListAll().Count;
    }

    public void DeleteAll()
    {
      foreach (ISamAuthEntry item in ListAll())
      {
        item.Delete();
      }
    }
  }
}
