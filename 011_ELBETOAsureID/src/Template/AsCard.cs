/*
 * Models one card of a template design for XML storage: an optional front and back page, a
 * card-wide size, orientation and side count, and a collection of encoding technology objects. The
 * CardType and CustomCardSize setters push each new value down to any page already attached.
 * Because of that, a page assigned later must already match the card's CardType, or the FrontPage
 * and BackPage setters throw. Pages gives a read-only snapshot, front first, and is left out of
 * XML. The nested technology collection does its own XML reading and writing: on read it picks a
 * serializer by element name, and on write each item saves itself.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
    [Serializable]
    [XmlRoot(ElementName = "Card", Namespace = "http://asureid.net/schema")]
	public class AsCard
	{
		/// <summary>
		/// Null until a page is assigned. The FrontPage setter refuses null, so once a front page
		/// is set it can be replaced but not cleared.
		/// </summary>
		private AsPage m_frontPage = null;
		/// <summary>
		/// May stay null or be set back to null. NumberOfSides is never checked against it.
		/// </summary>
		private AsPage m_backPage = null;
		/// <summary>
		/// Created up front, so TechnologyObjects is not null unless a caller assigns null.
		/// </summary>
		private TechnologyObjectCollection m_technologyObjects = new TechnologyObjectCollection();
        private CardSize m_cardType = CardSize.CR80;
        private Size _customCardSize = Size.Empty;
        private CardOrientation m_cardOrientation = CardOrientation.Landscape;
        private CardNumberOfSides _numberOfSides = CardNumberOfSides.OneSide;

        /// <summary>
        /// Holds technologies as SerializableObject items. Implementing IXmlSerializable replaces
        /// XmlSerializer's default list handling with the ReadXml and WriteXml below.
        /// </summary>
        public class TechnologyObjectCollection : TemplateObjectCollection, IXmlSerializable
        {
            /// <summary>
            /// True as soon as one item implements ITemplateTechnology with TechType Magstripe.
            /// Items that don't implement the interface are skipped, and an empty collection gives
            /// false.
            /// </summary>
            public bool IsMagnetic
            {
                get
                {
                    foreach (SerializableObject o in this)
                    {
                        if (o is ITemplateTechnology && ((ITemplateTechnology)o).TechType == TechnologyType.Magstripe)
                            return true;
                    }
                    return false;
                }
            }

            #region IXmlSerializable Members

            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

            /// <summary>
            /// Reads sibling elements until it reaches one that is not a known technology name. An
            /// iDirector object is read under the element name "TemplateObjectTechnology", not
            /// under its type name. Each serializer is created lazily, only once per call. A
            /// Deserialize leaves the reader on the next technology, which is not read past.
            /// </summary>
            public void ReadXml(System.Xml.XmlReader reader)
            {
                XmlSerializer idirectorSerializer = null, cmdLineSerializer = null, iseSerializer = null, miniSerializer = null;
                int depth = reader.Depth;

                // The first pass calls Read to step from the collection element to its first
                // child. After a Deserialize, the reader already sits on the next child element
                // one level deeper, so that element is handled without calling Read. The loop also
                // ends when Read reaches the end of input.
                while ((reader.Depth > depth && reader.NodeType == XmlNodeType.Element) || reader.Read())
                {
                    // Compares the qualified element name exactly and case-sensitively.
                    if (reader.Name.Equals("TemplateObjectTechnology"))
                    {
                        if (idirectorSerializer == null)
                            idirectorSerializer = new XmlSerializer(typeof(TemplateIDirectorTechnology));

                        Add((TemplateIDirectorTechnology)idirectorSerializer.Deserialize(reader));
                    }
                    else if (reader.Name.Equals(typeof(TemplateCommandLineTechnology).Name))
                    {
                        if (cmdLineSerializer == null)
                            cmdLineSerializer = new XmlSerializer(typeof(TemplateCommandLineTechnology));

                        Add((TemplateCommandLineTechnology)cmdLineSerializer.Deserialize(reader));
                    }
                    else if (reader.Name.Equals(typeof(TemplateIseTechnology).Name))
                    {
                        if (iseSerializer == null)
                            iseSerializer = new XmlSerializer(typeof(TemplateIseTechnology));

                        Add((TemplateIseTechnology)iseSerializer.Deserialize(reader));
                    }
                    else if (reader.Name.Equals(typeof(TemplateMiniTechnology).Name))
                    {
                        if (miniSerializer == null)
                            miniSerializer = new XmlSerializer(typeof(TemplateMiniTechnology));

                        Add((TemplateMiniTechnology)miniSerializer.Deserialize(reader));
                    }
                    else
                    {
                        // Any other node, including the collection's own closing element, ends
                        // reading and is left under the reader for the caller.
                        break;
                    }
                }
            }

            /// <summary>
            /// Every item must implement ITemplateTechnology, or the cast in foreach throws
            /// InvalidCastException.
            /// </summary>
            public void WriteXml(System.Xml.XmlWriter writer)
            {
                foreach (ITemplateTechnology o in this)
                    o.Save(writer);
            }

            #endregion
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It keeps the defaults: CR80,
        /// landscape, one side and no pages.
        /// </summary>
        public AsCard()
		{
		}
		
        /// <summary>
        /// Sets only the side count and orientation. No pages are created, so the caller attaches
        /// them afterwards.
        /// </summary>
        public AsCard(CardNumberOfSides numberOfSides, CardOrientation orientation)
		{
			NumberOfSides = numberOfSides;
			CardOrientation = orientation;
		}


        public CardSize CardType
        {
            get { return m_cardType; }
            set 
            {
                // Attached pages get the new type so they keep matching the card's type, which the
                // FrontPage and BackPage setters check. For example, switching to CR100 relabels
                // both pages, and a CR80 page assigned afterwards is rejected.
                if (FrontPage != null)
                {
                    FrontPage.CardType = value;
                }
                if (BackPage != null)
                {
                    BackPage.CardType = value;
                }
                m_cardType = value;
            }
        }

        public Size CustomCardSize
        {
            get { return _customCardSize; }
            set
            {
                // Stored and copied to each attached page without any check against CardType.
                _customCardSize = value; 
                if (FrontPage != null)
                {
                    FrontPage.CustomCardSize = value;
                }
                if (BackPage != null)
                {
                    BackPage.CustomCardSize = value;
                }
            }
        }


        public CardNumberOfSides NumberOfSides
		{
            get { return _numberOfSides; }
            set { _numberOfSides = value; }
		}

        public CardOrientation CardOrientation
		{
			get { return m_cardOrientation; }
			set { m_cardOrientation = value; }
		}


		public AsPage FrontPage
		{
			get { return m_frontPage; }
			set
			{
				// Debug.Assert stops only debug builds, while the checks after it throw in every
				// build. A page built as new AsPage(CardSize.CR100) assigned to a CR80 card throws
				// ArgumentException.
				Debug.Assert(value != null);
				if (value == null)
					throw new ArgumentException("Front page cannot be null", "FrontPage");
				Debug.Assert(value.CardType == m_cardType);
				if (value.CardType != m_cardType)
					throw new ArgumentException("Ivalid card type, it must be the same as the page card type", "FrontPage");
				m_frontPage = value;
			}
		}
		
        public AsPage BackPage
		{
			get { return m_backPage; }
			set
			{
				// Null is accepted here, unlike on the front page; a non-null page must still
				// match the card type.
				Debug.Assert(value == null || value.CardType == m_cardType);
				if (value != null && value.CardType != m_cardType)
					throw new ArgumentException("Ivalid card type, it must be the same as the page card type", "BackPage");
				m_backPage = value;
			}
		}

        [XmlIgnore]
        public ReadOnlyCollection<AsPage> Pages
        {
            get
            {
                // Rebuilt on each get, so the list reflects the pages at the moment of the call,
                // and later page changes do not update it.
                List<AsPage> pages = new List<AsPage>();

                if (FrontPage != null)
                {
                    pages.Add(FrontPage);
                }
                if (BackPage != null)
                {
                    pages.Add(BackPage);
                }

                return pages.AsReadOnly();
            }
        }

		/// <summary>
		/// Written as TechnologyObject, with the items read and written by the collection's own
		/// ReadXml and WriteXml.
		/// </summary>
		[XmlElement("TechnologyObject")]
		public TechnologyObjectCollection TechnologyObjects
		{
			get { return m_technologyObjects; }
			set { m_technologyObjects = value; }
		}

		
		/// <summary>
		/// A stored flag only; nothing in this class reads it.
		/// </summary>
		public bool MirrorFrontToBack { get; set; }
	}
}
