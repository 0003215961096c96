/*
 * Holds one page's key OIDs and settings. Equality and hashing use only the book and page numbers.
 */
namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassPageConfiguration
    {
        public int BookNumber;
        public int PageNumber;
        public string CreditKeyOID;
        public string DebitKeyOID;
        public byte AppLimit = 18;
        public bool Fuse = true;

        public override bool Equals(object obj)
        {
            return this.BookNumber == (obj as iClassPageConfiguration).BookNumber
                && this.PageNumber == (obj as iClassPageConfiguration).PageNumber;
        }

        public override int GetHashCode()
        {
            // Example: book 1, page 3 gives 256 | 3 = 259.
            return (this.BookNumber << 8 | this.PageNumber);
        }
    }
}
