/*
 * Holds a snapshot of a fingerprint database group. LumidigmDbMetric copies the fields of a
 * VCOMWrapper MX00_DB_METRICS value into its own fields in one constructor call.
 * LumidigmGroupRecord pairs such a metric object with an array of user records and a flag telling
 * whether the default group is in use. Both classes only store values; neither validates nor
 * computes anything.
 */
using System;



namespace ELBETO.ImageCapture
{
    /**
     * This class holds information about the overall database group. (See page 116 of the MX00 Secure Server Library Programmer's Reference Manual.)
     **/
    public class LumidigmDbMetric
    {
        /// <summary>
        /// Leaves every field at zero, so the values must be filled in through the public setters
        /// one by one.
        /// </summary>
        public LumidigmDbMetric()
        {
        }

        /// <summary>
        /// Takes each of the seven values field by field at construction; unsigned counts stay uint
        /// and the flag and enrollment fields stay int, so no conversion happens here.
        /// </summary>
        public LumidigmDbMetric(VCOMWrapper.VCOMWrapper.MX00_DB_METRICS DBMetrics)
        {
            m_nGroupID              = DBMetrics.nGroupID;
            m_nMaxUsers             = DBMetrics.nMaxUsers;
            m_nFingersPerUser       = DBMetrics.nFingersPerUser;
            m_nInstancesPerFinger   = DBMetrics.nInstancesPerFinger;
            m_nFlags                = DBMetrics.nFlags;
            m_nCurEnrolledUserFingers = DBMetrics.nCurEnrolledUserFingers;
            m_nCurEnrolledUsers     = DBMetrics.nCurEnrolledUsers;
        }

        private uint m_nGroupID;
        public uint GroupID
        {
            get { return m_nGroupID; }
            set { m_nGroupID = value;}
        }

        private uint m_nMaxUsers;
        public uint MaxUsers
        {
            get { return m_nMaxUsers; }
            set { m_nMaxUsers = value; }
        }

        // We would have to look at the flags to determine defined access values to 
        // determine with type of FingersPerUser... 
        private uint m_nFingersPerUser;
        public uint FingersPerUser
        {
            get { return m_nFingersPerUser; }
            set { m_nFingersPerUser = value; }
        }

        private uint m_nInstancesPerFinger;
        public uint InstancesPerFinger
        {
            get { return m_nInstancesPerFinger; }
            set { m_nInstancesPerFinger = value; }
        }

        private int m_nFlags;
        public int Flags
        {
            set { m_nFlags = value; }
        }

        private int m_nCurEnrolledUserFingers;
        public int CurEnrolledUserFingers
        {
            set { m_nCurEnrolledUserFingers = value; }
        }

        private int m_nCurEnrolledUsers;
        public int CurEnrolledUsers
        {
            set { m_nCurEnrolledUsers = value; }
        }
    }


    public class LumidigmGroupRecord
    {
        /// <summary>
        /// Leaves the metric and the user array null and the flag false until they are set through
        /// the properties.
        /// </summary>
        public LumidigmGroupRecord()
        {
        }

        public LumidigmGroupRecord( LumidigmDbMetric dbMetric, LumidigmUserRecord[] userRecords, bool bUsingDefaultGrp )
        {
            // Keeps the given references as they are, and null for either is kept too; the array
            // is not copied, so later changes the caller makes to its elements show through
            // UserRecords.
            m_dbMetric = dbMetric;
            m_userRecords = userRecords;

            m_bUsingDefaultGrp = bUsingDefaultGrp;
        }

        private LumidigmDbMetric m_dbMetric;
        public LumidigmDbMetric DatabaseMetric
        {
            get { return m_dbMetric; }
            set { m_dbMetric = value; }
        }

        private LumidigmUserRecord[] m_userRecords;
        public LumidigmUserRecord[] UserRecords
        {
            get { return m_userRecords; }
            set { m_userRecords = value; }
        }

        private bool m_bUsingDefaultGrp;
        public bool UsingDefaultGrp
        {
            get { return m_bUsingDefaultGrp; }
            set { m_bUsingDefaultGrp = value; }
        }
    }
}
