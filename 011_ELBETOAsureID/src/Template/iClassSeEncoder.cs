/*
 * Builds the iClassSeEncodingApplication parameter list from a work instruction and looks
 * parameters up by ID. The constructor first adds either one entry for each access-format
 * parameter or a single custom-data entry, depending on the instruction's data type and custom
 * info. It then always adds a read-only CSN entry. It adds a PIN entry only when the instruction
 * supports PIN entry and has a default PIN. Issuance instructions make the writable entries Write,
 * and other instruction types make them Both.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.Template;
using ELBETO.PACSFormat;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Plain data holder for one iClass SE parameter. Unset members keep their defaults of null,
    /// zero or false.
    /// </summary>
    [Serializable]
    public class iClassSeEncodingParameter
    {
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
        public string LinkedDataFieldName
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
        public CustomDataType CustomType
        {
            get;
            set;
        }
        public bool IsAutoNumberSequence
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
        public string DefaultValue
        {
            get;
            set;
        }
    }


    [Serializable]
    public class iClassSeEncodingApplication
    {
        #region Constructor
        public iClassSeEncodingApplication()
        {
        }

        /// <summary>
        /// workInstruction is dereferenced straight away, so it must be non-null. In the format
        /// branch, FormatInfo must also be non-null.
        /// </summary>
        public iClassSeEncodingApplication(IWorkOrderInstruction workInstruction)
        {
            ApplicationWorkInstruction = workInstruction;
            PluginID = workInstruction.PluginID;
            WorkInstructionID = workInstruction.InstructionID;
            // Uses the format branch for corporate data, or for custom data that asks for the
            // access format. Otherwise it uses the custom branch, which needs custom info and an
            // Issuance or Test instruction. If neither branch applies, only CSN and perhaps PIN
            // are added.
            if (workInstruction.DataType == DataType.Corporate ||
                (workInstruction.CustomInfo != null && workInstruction.CustomInfo.UseElbetoAccessFormat))
            {
                // Each format parameter gets its index as ID. Corporate data is Number64 and
                // custom access-format data is Text. Only the ID parameter auto-numbers, stepping
                // by IncrementStep. The range comes from the first NumberSequenceRanges entry when
                // there is one, otherwise from DefaultValue to MaxValue.
                for (int i = 0; i < workInstruction.FormatInfo.FormatParams.Count; i++)
                {
                    FormatParameter param = workInstruction.FormatInfo.FormatParams[i];
                    this.FormatParams.Add(new iClassSeEncodingParameter
                    {
                        ID = (uint)i,
                        AccessType = workInstruction.InstructionType == WorkInstructionType.Issuance ? FieldAccess.Write : FieldAccess.Both,
                        FieldType = workInstruction.DataType == DataType.Corporate ? DataField.DataFieldType.Number64 : DataField.DataFieldType.Text,
                        FormatParamType = param.ParamType,
                        ParamType = iClassSeParamType.Format,
                        IsAutoNumberSequence = param.ParamType == FormatParamType.ID,
                        SequenceInterval = param.ParamType == FormatParamType.ID ? param.IncrementStep : 1,
                        StartNumber = param.NumberSequenceRanges.Count > 0 ? param.NumberSequenceRanges[0].StartNumber : param.DefaultValue,
                        EndNumber = param.NumberSequenceRanges.Count > 0 ? param.NumberSequenceRanges[0].EndNumber : param.MaxValue,
                        Name = param.ParamName
                    });
                }
            }
            else if (workInstruction.CustomInfo != null &&
                (workInstruction.InstructionType == WorkInstructionType.Issuance ||
                workInstruction.InstructionType == WorkInstructionType.Test ))
            {
                // The single custom entry takes ID 0 and gets its field type from the custom data
                // type: Numeric gives Number64, Hex gives Hex, and any other type gives Text.
                FormatParams.Add(new iClassSeEncodingParameter
                {
                    ID = 0,
                    AccessType = workInstruction.InstructionType == WorkInstructionType.Issuance ? FieldAccess.Write : FieldAccess.Both,
                    CustomType = workInstruction.CustomInfo.CustomDataType,
                    FieldType =
                        workInstruction.CustomInfo.CustomDataType == CustomDataType.Numeric ?
                            DataField.DataFieldType.Number64 :
                            (workInstruction.CustomInfo.CustomDataType == CustomDataType.Hex ? DataField.DataFieldType.Hex : DataField.DataFieldType.Text),
                    FormatParamType = FormatParamType.Data,
                    ParamType = iClassSeParamType.Custom,
                    IsAutoNumberSequence = false,
                    DefaultValue = string.Empty,
                    Name = workInstruction.CustomInfo.FieldName
                });
            }

            // Added in every case with a fixed ID above the index-based IDs. It is read-only.
            this.FormatParams.Add(new iClassSeEncodingParameter
            {
                ID = 4412238,
                Name = "CSN",
                FieldType = DataField.DataFieldType.Text,
                AccessType = FieldAccess.Read,
                ParamType = iClassSeParamType.CSN
            });
            // Both conditions must hold. A PIN-capable instruction with an empty or null default
            // PIN gets no PIN entry.
            if (workInstruction.SupportsPINEntry && !string.IsNullOrEmpty(workInstruction.DefaultPIN))
            {
                this.FormatParams.Add(new iClassSeEncodingParameter
                {
                    ID = 5261646,
                    Name = "PIN",
                    FieldType = DataField.DataFieldType.Text,
                    AccessType = workInstruction.InstructionType == WorkInstructionType.Issuance ? FieldAccess.Write : FieldAccess.Both,
                    DefaultValue = workInstruction.DefaultPIN,
                    ParamType = iClassSeParamType.PIN
                });
            }

        }
        #endregion

        #region Properties


        public uint AppID { get; set; }
        public uint PluginID { get; set; }
        public uint WorkInstructionID { get; set; }

        /// <summary>
        /// Not serialized, so after deserialization only PluginID and WorkInstructionID identify
        /// the instruction.
        /// </summary>
        [XmlIgnore]
        public IWorkOrderInstruction ApplicationWorkInstruction { get; set; }

        /// <summary>
        /// The initial capacity of 2 only presizes the list and does not limit its size.
        /// </summary>
        private List<iClassSeEncodingParameter> _encodeParams = new List<iClassSeEncodingParameter>(2);
        public List<iClassSeEncodingParameter> FormatParams
        {
            get { return _encodeParams; }
            set { _encodeParams = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Linear scan that returns the first parameter with the ID, or null if none has it.
        /// </summary>
        public iClassSeEncodingParameter GetParameter(uint paramId)
        {
            foreach (iClassSeEncodingParameter encodingParameter in FormatParams)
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
}
