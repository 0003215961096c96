namespace NorvoLio
{
    /// <summary>
    /// Where one credential sits on an iCLASS card: book, page, application area and the blocks
    /// reserved for it (from StartBlock) and used by its data.
    /// </summary>
    internal class DataLocation
    {
        public byte Book;
        public byte Page;
        public byte AppArea;
        public byte StartBlock;
        public byte NumBlocksReserved;
        public byte NumBlocksUsed;

        public void Clear()
        {
            Book = Page = AppArea = StartBlock = NumBlocksReserved = NumBlocksUsed = 0;
        }
    }
}
