/*
 * Models a minimal card-reading configuration for one selected card technology, with flags that
 * choose whether to read the CSN and the access-format data. The copy constructor rebuilds the
 * MiniEncodingParameter list from the source's Format and flags. GetParameter looks entries up by
 * ID. TechnologyEncodeInfo bundles the runtime context for one encode operation: data managers,
 * application IDs, reader, port, user, batch index, timeout, status callback and a control for
 * invoking.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.Template;
using ELBETO.PACSFormat;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;
using ELBETO.AsureID.AppData;
using ELBETO.UniversalProgrammer.Base;
using System.Windows.Forms;

namespace ELBETO.AsureID.Template
{
    [Serializable]
    public class MiniEncodingApplication
    {
        #region Constructor
        public MiniEncodingApplication()
        {
        }

        /// <summary>
        /// The settings are copied, but the parameter list is rebuilt rather than taken from
        /// ckEncoding.FormatParams. Any edits made to the source's parameters are therefore lost.
        /// ckEncoding.Format must be non-null when ReadElbetoAccessApp is set.
        /// </summary>
        public MiniEncodingApplication(MiniEncodingApplication ckEncoding)
        {
            this.Addfield = ckEncoding.Addfield;
            this.SelectedTechType = ckEncoding.SelectedTechType;
            this.Format = ckEncoding.Format;
            this.ReadCSN = ckEncoding.ReadCSN;
            this.ReadElbetoAccessApp = ckEncoding.ReadElbetoAccessApp;
            this.SupportMultiTechCards = ckEncoding.SupportMultiTechCards;
            #region ReadElbetoAccessApp
            if (ckEncoding.ReadElbetoAccessApp)
            {
                #region ELBETOAccessApp
                // Each format parameter becomes a read-only Number64 entry whose ID is its index,
                // so IDs run from 0 to n-1. The range comes from the first NumberSequenceRanges
                // entry when there is one; otherwise StartNumber is DefaultValue and EndNumber is
                // MaxValue. SequenceInterval uses IncrementStep only for the ID parameter type and
                // is 1 otherwise. IsAutoNumberSequence is false because nothing is written.
                for (int i = 0; i < ckEncoding.Format.FormatParams.Count; i++)
                {
                    FormatParameter param = ckEncoding.Format.FormatParams[i];

                    this.FormatParams.Add(new MiniEncodingParameter
                    {
                        ID = (uint)i,
                        AccessType = FieldAccess.Read,
                        FieldType = DataField.DataFieldType.Number64,
                        FormatParamType = param.ParamType,
                        ParamType = iClassSeParamType.Format,
                        IsAutoNumberSequence = false,
                        SequenceInterval = param.ParamType == FormatParamType.ID ? param.IncrementStep : 1,
                        StartNumber = param.NumberSequenceRanges.Count > 0 ? param.NumberSequenceRanges[0].StartNumber : param.DefaultValue,
                        EndNumber = param.NumberSequenceRanges.Count > 0 ? param.NumberSequenceRanges[0].EndNumber : param.MaxValue,
                        Name = param.ParamName
                    });
                }
                #endregion
            }
            #endregion
            if (ckEncoding.ReadCSN)
            {
                #region CSN
                // The CSN entry uses a fixed ID that lies far above the index-based format IDs, so
                // GetParameter can reach it directly.
                this.FormatParams.Add(new MiniEncodingParameter
                {
                    ID = 4412238,
                    Name = "CSN",
                    FieldType = DataField.DataFieldType.Text,
                    AccessType = FieldAccess.Read,
                    ParamType = iClassSeParamType.CSN
                });
                #endregion
            }

            this._miniEncodingParams = this.FormatParams;
        }
        #endregion
        #region Properties

        private string _name = Resources.MiniEncoding;
        public string Name
        {
            get
            {
                // Name is computed from SelectedTechType and has no setter, so the XML serializer
                // does not store it.
                return SelectedTechType.ToString();
            }
        }
        private uint _id;
        public uint ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public WorkInstructionType InstructionType
        {
            // Always reports Issuance, whatever the flags are.
            get { return WorkInstructionType.Issuance; }
        }

        public bool Addfield
        {
            set;
            get;
        }

        public bool ReadCSN
        {
            set;
            get;
        }

        public bool ReadElbetoAccessApp
        {
            set;
            get;
        }

        public CardTechnology SelectedTechType
        {
            set;
            get;
        }

        public Format Format
        {
            set;
            get;
        }

        /// <summary>
        /// Written as an XML attribute, not as a child element.
        /// </summary>
        [XmlAttribute]
        public bool SupportMultiTechCards { get; set; }

        /// <summary>
        /// This public field and FormatParams refer to the same list, so replacing either one
        /// replaces both.
        /// </summary>
        public List<MiniEncodingParameter> _miniEncodingParams = new List<MiniEncodingParameter>();
        public List<MiniEncodingParameter> FormatParams
        {
            get { return _miniEncodingParams; }
            set { _miniEncodingParams = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Linear scan that returns the first parameter with the ID, or null if none has it.
        /// </summary>
        public MiniEncodingParameter GetParameter(uint paramId)
        {
            foreach (MiniEncodingParameter encodingParameter in FormatParams)
            {
                if (encodingParameter.ID == paramId)
                {
                    return encodingParameter;
                }
            }

            return null;
        }
        #endregion
    }

    /// <summary>
    /// Plain data holder for one entry in a mini encoding. A new instance has zero, null or false
    /// in every member until it is set.
    /// </summary>
    [Serializable]
    public class MiniEncodingParameter
    {
        public MiniEncodingParameter()
        {
        }

        public string Name
        {
            get;
            set;
        }
        public uint ID
        {
            get;
            set;
        }
        public DataField.DataFieldType FieldType
        {
            get;
            set;
        }

        public FieldAccess AccessType
        {
            get;
            set;
        }

        public FormatParamType FormatParamType
        {
            get;
            set;
        }

        public UInt64 StartNumber
        {
            get;
            set;
        }
        public UInt64 EndNumber
        {
            get;
            set;
        }
        public iClassSeParamType ParamType
        {
            get;
            set;
        }
        public uint SequenceInterval
        {
            get;
            set;
        }
        public bool IsAutoNumberSequence
        {
            get;
            set;
        }
        public string DefaultValue
        {
            get;
            set;
        }

        public string LinkedDataFieldName
        {
            get;
            set;
        }
        public CustomDataType CustomType
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries everything an encode call needs through public fields and properties.
    /// </summary>
    public class TechnologyEncodeInfo
    {

        public UniversalProgrammer.Base.TechnologyStatusUpdate StatusUpdateCallback;
        public UniversalProgrammer.Base.IDataManager DataManager;
        public DataFieldManager DataFieldManager;
        public IList<uint> AppIDs;
        public DataFieldList DataFieldList;
        public string Reader;
        public string Port;
        public string SecureChannelKey;
        public User LoggedInUser = null;
        public bool UpdateRecords;
        public bool ReadBack;
        public int BatchIndex;
        public string EngineID { get; set; }
        /// <summary>
        /// A null value here means no timeout was supplied.
        /// </summary>
        public int? Timeout { get; set; }
        public Control InvokableControl { get; set; }

        public TechnologyEncodeInfo(UniversalProgrammer.Base.IDataManager dataManager,
            DataFieldManager dataFieldManager,
            IList<uint> appIDs, DataFieldList dataFieldList,
            string reader, string port, string secureChannelKey, User loggedInUser,
            int batchIndex, bool updateRecords, bool readBack, int? timeout, UniversalProgrammer.Base.TechnologyStatusUpdate statusUpdateCallback,
            Control invokableControl, string engineID)
        {
            DataManager = dataManager;
            DataFieldManager = dataFieldManager;
            AppIDs = appIDs;
            DataFieldList = dataFieldList;
            Reader = reader;
            Port = port;
            SecureChannelKey = secureChannelKey;
            LoggedInUser = loggedInUser;
            UpdateRecords = updateRecords;
            ReadBack = readBack;
            BatchIndex = batchIndex;
            Timeout = timeout;
            EngineID = engineID;
            StatusUpdateCallback = statusUpdateCallback;
            InvokableControl = invokableControl;
        }

        /// <summary>
        /// Sets only DataManager. Every other member keeps its default of null, false or 0, so
        /// callers must fill in what they use.
        /// </summary>
        public TechnologyEncodeInfo(UniversalProgrammer.Base.IDataManager dataManager)
        {
            DataManager = dataManager;
        }

    }
}
