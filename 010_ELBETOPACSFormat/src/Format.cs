using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace ELBETO.PACSFormat
{
    /// <summary>
    /// Parameter of a card format, held as unsigned 64-bit values and read from and written to XML
    /// attributes. ParamID falls back to ParamName when no ID was set, so the ID stays non-empty
    /// once a name has been given.
    /// </summary>
    public class FormatParameter : IXmlSerializable
    {

        #region Public Properties

        /// <summary>
        /// Gets or sets the parameter type.
        /// </summary>
        /// <value>The type of the param.</value>
        public FormatParamType ParamType { get; set; }

        /// <summary>
        /// Gets the unique identifier of the paramter.
        /// </summary>
        /// <value>The param ID.</value>
        public string ParamID { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string ParamName
        {
            get
            {
                return _paramName;
            }
            set
            {
                _paramName = value;
                // The ID is filled from the name only while it is still empty, so renaming later
                // never changes an ID that already exists.
                if (string.IsNullOrEmpty(ParamID))
                {
                    ParamID = _paramName;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is CSN.
        /// </summary>
        /// <value><c>true</c> if this instance is CSN; otherwise, <c>false</c>.</value>
        public bool IsCardNumber { get; set; }

        /// <summary>
        /// Gets or sets the increment.
        /// </summary>
        /// <value>The increment.</value>
        public uint IncrementStep { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enforce uniqueness].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enforce uniqueness]; otherwise, <c>false</c>.
        /// </value>
        public bool EnforceUniqueness
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public ulong DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the current value.
        /// </summary>
        /// <value>The current value.</value>
        public ulong CurrentValue { get; set; }

        /// <summary>
        /// Gets or sets the list of number sequence ranges.
        /// </summary>
        /// <value>The list of number sequence ranges.</value>
        public List<AutoNumberSequence> NumberSequenceRanges { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public ulong MaxValue { get { return _maxValue; } set { _maxValue = value; } }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        /// <value>The min value.</value>
        public ulong MinValue { get { return _minValue; } set { _minValue = value; } }
        #endregion

        #region Private Fields

        /// <summary>
        /// The defaults leave the whole ulong range open, so a parameter loaded without MinValue or
        /// MaxValue attributes has no bound.
        /// </summary>
        ulong _maxValue = ulong.MaxValue;

        ulong _minValue = ulong.MinValue;

        string _paramName = string.Empty;

        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatParameter"/> class.
        /// </summary>
        public FormatParameter()
        {
            // Starting with an empty list lets ReadXml add ranges straight away without a null
            // check.
            NumberSequenceRanges = new List<AutoNumberSequence>(0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatParameter"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="paramType">Type of the param.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="minValue">The min value.</param>
        /// <param name="maxValue">The max value.</param>
        /// <param name="incrementStep">The increment.</param>
        /// <param name="numberSequenceRanges">The number sequence ranges.</param>
        /// <param name="isCardNumber">if set to <c>true</c> [is card number].</param>
        public FormatParameter(string id, string name, FormatParamType paramType,
            ulong defaultValue, ulong minValue, ulong maxValue, uint incrementStep, List<AutoNumberSequence> numberSequenceRanges,
            bool isCardNumber, bool enforceUniqueness)
        {
            // The ID is set before the name, so the ParamName setter sees a non-empty ID and keeps
            // it. When id is null or empty, the name is used in its place.
            this.ParamID = id;
            this.ParamName = name;
            this.ParamType = paramType;
            // CurrentValue starts at the default, so a new parameter counts from its default
            // value.
            this.CurrentValue = this.DefaultValue = defaultValue;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.IsCardNumber = isCardNumber;
            this.IncrementStep = incrementStep;
            this.EnforceUniqueness = enforceUniqueness;
            // The list passed in is stored as given, not copied, and may be null. A null list
            // makes WriteXml fail on its foreach.
            this.NumberSequenceRanges = numberSequenceRanges;
        }

        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // This throws instead of returning null, so code that asks for the schema will get an
            // exception.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // ID and name are first set from ParamName, so XML written without a ParamID attribute
            // still yields an ID. The check below then overrides it when ParamID is present.
            this.ParamID = this.ParamName = reader.GetAttribute("ParamName");
            this.ParamType = (FormatParamType)Enum.Parse(typeof(FormatParamType)
                , reader.GetAttribute("ParamType"));
            // These attributes are required. A missing one gives Parse a null and throws, and a
            // non-numeric one throws a FormatException.
            this.DefaultValue = ulong.Parse(reader.GetAttribute("DefaultValue"));
            this.CurrentValue = ulong.Parse(reader.GetAttribute("CurrentValue"));
            this.IsCardNumber = bool.Parse(reader.GetAttribute("IsCardNumber"));
            this.IncrementStep = uint.Parse(reader.GetAttribute("IncrementStep"));
            this.EnforceUniqueness = bool.Parse(reader.GetAttribute("EnforceUniqueness"));
            string paramID = reader.GetAttribute("ParamID");
            if (!string.IsNullOrEmpty(paramID))
            {
                this.ParamID = paramID;
            }
            // MinValue and MaxValue are optional. When absent, the field defaults of 0 and
            // ulong.MaxValue remain.
            string minValue = reader.GetAttribute("MinValue");
            if (!string.IsNullOrEmpty(minValue))
            {
                MinValue = ulong.Parse(minValue);
            }
            string maxValue = reader.GetAttribute("MaxValue");
            if (!string.IsNullOrEmpty(maxValue))
            {
                MaxValue = ulong.Parse(maxValue);
            }
            // An empty element has no ranges; the reader stays on it so that the caller's
            // ReadToNextSibling finds the next parameter. Otherwise this moves past the start tag
            // and any whitespace to the first range (or the end tag).
            if (reader.IsEmptyElement)
            {
                return;
            }
            reader.Read();
            reader.MoveToContent();
            if (reader.Name == "NumberSequenceRange")
            {
                do
                {
                    // Each range reads its attributes from the current element, and
                    // ReadToNextSibling then moves to the next range in the same namespace.
                    AutoNumberSequence AutoNumSeq = new AutoNumberSequence();
                    AutoNumSeq.ReadXml(reader);
                    this.NumberSequenceRanges.Add(AutoNumSeq);
                } while (reader.ReadToNextSibling("NumberSequenceRange", "http://formats.example/schema"));
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Every attribute is always written, including the optional MinValue and MaxValue, so
            // a round trip keeps the bounds exactly.
            writer.WriteAttributeString("ParamID", this.ParamID);
            writer.WriteAttributeString("ParamName", this.ParamName);
            writer.WriteAttributeString("ParamType", this.ParamType.ToString());
            writer.WriteAttributeString("DefaultValue", this.DefaultValue.ToString());
            writer.WriteAttributeString("CurrentValue", this.CurrentValue.ToString());
            writer.WriteAttributeString("MinValue", this.MinValue.ToString());
            writer.WriteAttributeString("MaxValue", this.MaxValue.ToString());

            writer.WriteAttributeString("IsCardNumber", this.IsCardNumber.ToString());
            writer.WriteAttributeString("IncrementStep", this.IncrementStep.ToString());
            writer.WriteAttributeString("EnforceUniqueness", this.EnforceUniqueness.ToString());

            // Each range gets its own element in the formats namespace, which ReadXml looks for
            // when loading.
            foreach (AutoNumberSequence range in this.NumberSequenceRanges)
            {
                writer.WriteStartElement("NumberSequenceRange", "http://formats.example/schema");
                range.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
        #endregion

    }

    /// <summary>
    /// A named format made of an ordered list of parameters.
    /// </summary>
    [Serializable]
    public class Format : IXmlSerializable
    {
        #region Public Properties

        public string FormatName { get; set; }

        public List<FormatParameter> FormatParams { get; set; }

        #endregion

        #region ctors

        public Format()
        {
            // Starting with an empty list lets ReadXml add parameters without a null check.
            this.FormatParams = new List<FormatParameter>(2);
        }

        public Format(string formatName, List<FormatParameter> formatParams)
        {
            this.FormatName = formatName;
            // The list is stored as given, not copied.
            this.FormatParams = formatParams;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // ReadXml appends to the existing FormatParams, so calling it on an object that
            // already has parameters keeps the old ones.
            this.FormatName = reader.GetAttribute("Name");

            // An empty element has no children to read. ReadToFollowing would otherwise scan past
            // it into later content.
            if (!reader.IsEmptyElement)
            {
                if (reader.ReadToFollowing("FormatParameter", "http://formats.example/schema"))
                {
                    do
                    {
                        FormatParameter formatParam = new FormatParameter();
                        formatParam.ReadXml(reader);
                        this.FormatParams.Add(formatParam);
                    } while (reader.ReadToNextSibling("FormatParameter", "http://formats.example/schema"));
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            // FormatName must not be null here, because ToString on null throws.
            writer.WriteAttributeString("Name", this.FormatName.ToString());
            foreach (FormatParameter param in this.FormatParams)
            {
                writer.WriteStartElement("FormatParameter", "http://formats.example/schema");
                param.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion
    }

    /// <summary>
    /// An inclusive-looking start and end pair for auto numbering. EndNumber equal to
    /// ulong.MaxValue stands for an open end, and ToString shows it with the AutoNumberMax resource
    /// text.
    /// </summary>
    [Serializable]
    public class AutoNumberSequence : IXmlSerializable
    {

        #region Public Properties

        /// <summary>
        /// Gets or sets the start number.
        /// </summary>
        /// <value>The start number.</value>
        public ulong StartNumber { get; set; }

        /// <summary>
        /// Gets or sets the end number.
        /// </summary>
        /// <value>The end number.</value>
        public ulong EndNumber { get; set; }

        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoNumberSequence"/> class.
        /// </summary>
        public AutoNumberSequence()
        {
            // Defaults are 1 to ulong.MaxValue, the same range Parse returns when the text cannot
            // be read.
            this.StartNumber = 1;
            this.EndNumber = ulong.MaxValue;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            // Both attributes are required. When either is missing or not numeric, Parse throws.
            this.StartNumber = ulong.Parse(reader.GetAttribute("StartNumber"));
            this.EndNumber = ulong.Parse(reader.GetAttribute("EndNumber"));
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized.</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("StartNumber", this.StartNumber.ToString());
            writer.WriteAttributeString("EndNumber", this.EndNumber.ToString());
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Example: 100 to ulong.MaxValue prints as "100-" followed by the AutoNumberMax text,
            // and Parse turns that back into the open end.
            return string.Format("{0}-{1}", this.StartNumber, (EndNumber == ulong.MaxValue)?
                Properties.Resources.AutoNumberMax : EndNumber.ToString());
        }

        /// <summary>
        /// Parses the specified sequence description.
        /// </summary>
        /// <param name="sequenceDescription">The sequence description.</param>
        /// <returns></returns>
        public static AutoNumberSequence Parse(string sequenceDescription)
        {
            // Text without a dash gives one part, so only StartNumber is set and EndNumber stays
            // ulong.MaxValue. For example, "5" parses to 5 up to the open end. A null description
            // throws here, before the try block.
            string[] sequences = sequenceDescription.Split('-');
            if (sequences.Length > 0)
            {
                try
                {
                    AutoNumberSequence autoNumberSequence = new AutoNumberSequence();
                    autoNumberSequence.StartNumber = ulong.Parse(sequences[0]);
                    if (sequences.Length > 1)
                    {
                        // Any second part that contains the max text counts as an open end.
                        if (!sequences[1].Contains(Properties.Resources.AutoNumberMax))
                        {
                            autoNumberSequence.EndNumber = ulong.Parse(sequences[1]);
                        }
                        else
                        {
                            autoNumberSequence.EndNumber = ulong.MaxValue;
                        }
                    }
                    return autoNumberSequence;
                }
                catch (Exception)
                {
                }
            }
            // A number that fails to parse lands here through the swallowed exception, so bad text
            // silently becomes the default 1 to MaxValue range.
            return new AutoNumberSequence();
        }
    }
}
