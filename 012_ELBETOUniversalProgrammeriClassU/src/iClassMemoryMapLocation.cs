/*
 * Describes one region of Picopass card memory: a book, page and application area, plus a start
 * and end block number. The object writes itself to XML as five attributes and reads the same five
 * back, so XmlSerializer can store it inside larger documents. Locations sort by book, then page,
 * then application area, then start block. IsInSameAppArea uses only the first three of these and
 * ignores the block numbers.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    [Serializable]
    public class iClassMemoryMapLocation : IXmlSerializable, IComparable<iClassMemoryMapLocation>
    {
        /// <summary>
        /// Nothing in this class reads this constant; it is a public value for other code that
        /// works with block-sized data.
        /// </summary>
        public const int ICLASS_BLOCK_SIZE = 8;

        /// <summary>
        /// A default-constructed location is book 0, page 0, application area 1, covering block
        /// numbers 6 to 19.
        /// </summary>
        public PicopassBookIndex BookIndex = PicopassBookIndex.Book_0;

        public PicopassPageIndex PageIndex = PicopassPageIndex.Page_0;

        public PicopassAppAreaIndex AppAreaIndex = PicopassAppAreaIndex.AppArea_1;

        public uint StartBlockNumber = 6;

        public uint EndBlockNumber = 19;

        public iClassMemoryMapLocation()
        {
        }

        public iClassMemoryMapLocation(PicopassBookIndex book, PicopassPageIndex page, PicopassAppAreaIndex appArea, uint startBlock, uint endBlock)
        {
            BookIndex = book;
            PageIndex = page;
            AppAreaIndex = appArea;
            StartBlockNumber = startBlock;
            EndBlockNumber = endBlock;
        }
        
        /// <summary>
        /// A null argument gives false. The block numbers are not compared, so locations at blocks
        /// 6–10 and 30–40 of the same book, page and area both return true.
        /// </summary>
        public bool IsInSameAppArea(iClassMemoryMapLocation memMapLocale)
        {
            return memMapLocale != null &&
                   memMapLocale.BookIndex == BookIndex &&
                   memMapLocale.PageIndex == PageIndex &&
                   memMapLocale.AppAreaIndex == AppAreaIndex;
        }

        public XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no inline schema is
            // provided.
            return null;
        }

        /// <summary>
        /// Each attribute must hold an enum name or a number in the form WriteXml produces. If an
        /// attribute is missing, GetAttribute yields null, Enum.Parse or uint.Parse throws, and the
        /// fields already parsed keep their new values.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            BookIndex = (PicopassBookIndex)Enum.Parse(typeof(PicopassBookIndex), reader.GetAttribute("Book"));
            PageIndex = (PicopassPageIndex)Enum.Parse(typeof(PicopassPageIndex), reader.GetAttribute("Page"));
            AppAreaIndex = (PicopassAppAreaIndex)Enum.Parse(typeof(PicopassAppAreaIndex), reader.GetAttribute("AppArea"));
            StartBlockNumber = uint.Parse(reader.GetAttribute("StartBlock"));
            EndBlockNumber = uint.Parse(reader.GetAttribute("EndBlock"));
            // Skip moves the reader past this element, including any content, so the caller
            // continues with the next node.
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Enums are written by name, for example "Book_0", which Enum.Parse in ReadXml turns
            // back into the same value.
            writer.WriteAttributeString("Book", BookIndex.ToString());
            writer.WriteAttributeString("Page", PageIndex.ToString());
            writer.WriteAttributeString("AppArea", AppAreaIndex.ToString());
            writer.WriteAttributeString("StartBlock", StartBlockNumber.ToString());
            writer.WriteAttributeString("EndBlock", EndBlockNumber.ToString());
        }

        /// <summary>
        /// The argument must not be null, because its fields are read directly. EndBlockNumber
        /// takes no part in the ordering, so two locations that differ only in end block compare as
        /// 0. Example: Book_0/Page_0/AppArea_1 starting at block 6 sorts before the same area
        /// starting at block 10.
        /// </summary>
        public int CompareTo(iClassMemoryMapLocation other)
        {
            if (BookIndex != other.BookIndex)
                return BookIndex.CompareTo(other.BookIndex);

            if (PageIndex != other.PageIndex)
                return PageIndex.CompareTo(other.PageIndex);

            if (AppAreaIndex != other.AppAreaIndex)
                return AppAreaIndex.CompareTo(other.AppAreaIndex);

            return StartBlockNumber.CompareTo(other.StartBlockNumber);
        }
    }
}
