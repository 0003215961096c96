using System.Linq;

namespace ELBETO.iDirector
{
    /// <summary>
    /// The kinds of access an object has been authenticated for.
    /// </summary>
    public class AccessLevelStatus
    {
        private AccessType[] m_authenticated = new AccessType[0];

        public bool GetStatus(AccessType at)
        {
            return m_authenticated.Contains(at);
        }

        /// <summary>
        /// Replaces the authenticated kinds; null clears them.
        /// </summary>
        public void SetStatus(AccessType[] authenticated)
        {
            m_authenticated = authenticated ?? new AccessType[0];
        }
    }
}
