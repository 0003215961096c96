/*
 * Defines the command-line parameter types whose GetParamString turns a prefix and a text into one
 * argument string. The base class can quote the text and can put a space after the prefix. The
 * print-counter types compute their text as StartNumber plus a counter each time they are
 * rendered, and IncrementCounter advances that counter. The global variant keeps its counter in a
 * static field, so all its instances share it. The XmlInclude attributes let the XML serializer
 * write and read the derived types through the abstract base.
 */
using System;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template
{
    //Allows us to serialize these things if needed    
    [XmlInclude(typeof(CommandLineParameterDataFieldLinked))]
    [XmlInclude(typeof(CommandLineParameterGlobalPrintCounter))]
    [XmlInclude(typeof(CommandLineParameterPrintCounter))]
    [XmlInclude(typeof(CommandLineParameterStaticText))]
    [XmlInclude(typeof(CommandLineParameterUserPrompt))]
    [Serializable]
    public abstract class CommandLineParameter
    {
        public string CommandPrefix { get; set; }
        public string CommandText { get; set; }
        public string Name { get; set; }
        public uint ID { get; set; }
        /// <summary>
        /// Joins CommandPrefix and CommandText. For example, with prefix "-n" and text "abc",
        /// quoting on and spacing on give -n "abc", and both off give -nabc.
        /// </summary>
        internal virtual string GetParamString(bool quoteParameters, bool separateWithSpace)
        {
            if (separateWithSpace)
            {
                return quoteParameters ? string.Format("{0} \"{1}\"", CommandPrefix, CommandText)
                : string.Format("{0} {1}", CommandPrefix, CommandText);
            }
            else
            {
                return quoteParameters ? string.Format("{0}\"{1}\"", CommandPrefix, CommandText)
                : string.Format("{0}{1}", CommandPrefix, CommandText);
            }
        }
    }

    public class CommandLineParameterUserPrompt : CommandLineParameter
    {
        public string OptionalPromptMessage { get; set; }
    }

    public class CommandLineParameterStaticText : CommandLineParameter
    { }
    public class CommandLineParameterDataFieldLinked : CommandLineParameter
    {
        public string LinkedDataFieldName { get; set; }
        public DataField.DataFieldType FieldType { get; set; }
        /// <summary>
        /// New data-field-linked parameters start with write access unless AccessType is changed.
        /// </summary>
        private FieldAccess _accessType = FieldAccess.Write;

        public FieldAccess AccessType
        {
            get { return _accessType; }
            set { _accessType = value; }
        }

        public string ReadFileParamIdentifier { get; set; }
    }

    public class CommandLineParameterPrintCounter : CommandLineParameter
    {
        public UInt64 StartNumber { get; set; }
        public UInt64 Increment { get; set; }
        public UInt64 MaxNumber { get; set; }

        /// <summary>
        /// The counter is not serialized, so a deserialized counter parameter starts again at zero.
        /// </summary>
        [XmlIgnore]
        public virtual UInt64 Counter { get; protected set; }

        /// <summary>
        /// Overwrites CommandText on every call and always passes true for spacing, so the
        /// spaceUsed argument is ignored. For example, StartNumber 100 with Counter 0 gives "100".
        /// After one IncrementCounter with Increment 5, it gives "105".
        /// </summary>
        internal override string GetParamString(bool quoteParams, bool spaceUsed)
        {
            CommandText = (StartNumber + Counter).ToString();
            return base.GetParamString(quoteParams, true);
        }

        internal void IncrementCounter()
        {
            // MaxNumber is not consulted here, so nothing stops the counter from passing it.
            Counter += Increment;

        }
    }

    public class CommandLineParameterGlobalPrintCounter : CommandLineParameterPrintCounter
    {
        /// <summary>
        /// Static, so every global print counter in the process reads and advances this one value.
        /// </summary>
        private static UInt64 _counter = 0;
        [XmlIgnore]
        public override UInt64 Counter
        {
            get
            {
                return _counter;
            }
            protected set
            {
                _counter = value; ;
            }
        }
    }
}
