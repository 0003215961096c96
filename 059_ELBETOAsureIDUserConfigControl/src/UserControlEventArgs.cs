/*
 * Event data carrying an enable flag and a UserEventCategories level, both set by the constructor
 * and exposed as public writable fields.
 */
using System;

namespace ELBETO.AsureID.UserConfig.Control
{
    public class UserControlEventArgs : EventArgs
    {
        public bool enableFlag;
        public UserEventCategories eventLevel;

        public UserControlEventArgs(bool currentEnableFlag, UserEventCategories currentLevel)
        {
            this.enableFlag = currentEnableFlag;
            this.eventLevel = currentLevel;
        }
    }
}
