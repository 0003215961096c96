/*
 * Turns one group of three access bits (C1, C2, C3) into the key that a given operation on a card
 * needs. AccessBytes fills the bit fields, one AccessBits per block group of a sector trailer.
 * Each static lookup is stateless: it tests bit patterns in order and returns a default when none
 * matches. Driver and MiFareCard pick the group for a block and call the data read or write
 * lookup.
 */
using ELBETO.iDirector;

namespace MiFareReaderDriver
{
    public class AccessBits
    {
        /// <summary>
        /// C1, C2 and C3 are the three condition bits of one block group; the trailer stores each
        /// bit twice, once plain and once inverted.
        /// </summary>
        public bool C1;
        public bool C2;
        public bool C3;

        /// <summary>
        /// These return each bit as 0 or 1, plain or complemented, so AccessBytes can shift them
        /// straight into the encoded bytes; with C1 false, C1Normal is 0 and C1Invert is 1.
        /// </summary>
        public int C1Normal { get { return C1 ? 1 : 0; } }
        public int C2Normal { get { return C2 ? 1 : 0; } }
        public int C3Normal { get { return C3 ? 1 : 0; } }
        public int C1Invert { get { return C1 ? 0 : 1; } }
        public int C2Invert { get { return C2 ? 0 : 1; } }
        public int C3Invert { get { return C3 ? 0 : 1; } }


        /// <summary>
        /// Key A can never be read back; acb is not examined.
        /// </summary>
        public static AccessCondition GetReadConditionKeyA(AccessBits acb)
        {
            return AccessCondition.Never;
        }
        /// <summary>
        /// Patterns are written C1 C2 C3 and checked in order, and the first match wins: 100
        /// returns KeyB. Unlisted patterns, such as 110, give Never.
        /// </summary>
        public static AccessCondition GetWriteConditionKeyA(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyA;
            if (acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyB;
            if (!acb.C1 && acb.C2 && acb.C3) return AccessCondition.KeyB;
            return AccessCondition.Never;
        }
        /// <summary>
        /// Key B is readable, with Key A, only for 000, 010 and 001; every other pattern gives
        /// Never.
        /// </summary>
        public static AccessCondition GetReadConditionKeyB(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyA;
            return AccessCondition.Never;
        }
        public static AccessCondition GetWriteConditionKeyB(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyA;
            if (acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyB;
            if (!acb.C1 && acb.C2 && acb.C3) return AccessCondition.KeyB;
            return AccessCondition.Never;
        }
        /// <summary>
        /// The access bytes can be read with Key A for 000, 010 and 001; all other patterns fall
        /// through to KeyAB, so this lookup never returns Never.
        /// </summary>
        public static AccessCondition GetReadConditionABs(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && acb.C2 && !acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyA;
            return AccessCondition.KeyAB;
        }
        /// <summary>
        /// Writing the access bytes: 001 needs Key A, 011 and 101 need Key B, and everything else
        /// is Never.
        /// </summary>
        public static AccessCondition GetWriteConditionABs(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyA;
            if (!acb.C1 && acb.C2 && acb.C3) return AccessCondition.KeyB;
            if (acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyB;
            return AccessCondition.Never;
        }
        /// <summary>
        /// Only this lookup accepts null, which it treats as KeyAB; the others dereference acb and
        /// throw NullReferenceException. 011 and 101 need Key B, 111 is Never, and the other five
        /// patterns allow either key.
        /// </summary>
        public static AccessCondition GetReadConditionData(AccessBits acb)
        {
            if (acb == null)
                return AccessCondition.KeyAB;
            if (!acb.C1 && acb.C2 && acb.C3) return AccessCondition.KeyB;
            if (acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyB;
            if (acb.C1 && acb.C2 && acb.C3) return AccessCondition.Never;
            return AccessCondition.KeyAB;
        }
        /// <summary>
        /// Writing a data block: 000 allows either key; 100, 110 and 011 need Key B; 010, 001, 101
        /// and 111 are Never.
        /// </summary>
        public static AccessCondition GetWriteConditionData(AccessBits acb)
        {
            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyAB;
            if (acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyB;
            if (acb.C1 && acb.C2 && !acb.C3) return AccessCondition.KeyB;
            if (!acb.C1 && acb.C2 && acb.C3) return AccessCondition.KeyB;
            return AccessCondition.Never;

        }
        /// <summary>
        /// Increment is allowed only for 000 (either key) and 110 (Key B).
        /// </summary>
        public static AccessCondition GetIncrementConditionData(AccessBits acb)
        {

            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyAB;
            if (acb.C1 && acb.C2 && !acb.C3) return AccessCondition.KeyB;
            return AccessCondition.Never;
        }
        /// <summary>
        /// Unlike increment, decrement accepts either key for 000, 110 and 001.
        /// </summary>
        public static AccessCondition GetDecrementConditionData(AccessBits acb)
        {

            if (!acb.C1 && !acb.C2 && !acb.C3) return AccessCondition.KeyAB;
            if (acb.C1 && acb.C2 && !acb.C3) return AccessCondition.KeyAB;
            if (!acb.C1 && !acb.C2 && acb.C3) return AccessCondition.KeyAB;
            return AccessCondition.Never;
        }



    }
}
