using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ELBETO.PACSFormat;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A named list of work instructions. Its XML is &lt;WorkOrder Name="..."&gt; with one
    /// &lt;WorkInstruction PluginID="..."&gt; per instruction; an instruction is made again by the
    /// technology plug-in of its ID (PluginManager). Work orders with records keep them in a table
    /// of the work order's name.
    /// </summary>
    [Serializable]
    [XmlRoot("WorkOrder")]
    public class WorkOrder : IXmlSerializable
    {
        private const string RECORD_ID_COLUMN = "WorkOrderID";

        public string Name { get; set; }

        public List<IWorkOrderInstruction> WorkInstructions { get; set; }

        public WorkOrder()
        {
            WorkInstructions = new List<IWorkOrderInstruction>();
        }

        /// <summary>
        /// One more than the highest instruction ID in use (1 for an empty work order).
        /// </summary>
        public uint GenerateNextInstructionID()
        {
            uint max = 0;
            foreach (IWorkOrderInstruction instruction in WorkInstructions)
                max = Math.Max(max, instruction.InstructionID);
            return max + 1;
        }

        /// <summary>
        /// The work order of the XML; null, with the reason in errorMsg, when it cannot be read or
        /// names a plug-in that is not installed.
        /// </summary>
        public static WorkOrder DeserializeWorkOrderData(string workOrderXml, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(new StringReader(workOrderXml), settings))
                {
                    return (WorkOrder)new XmlSerializer(typeof(WorkOrder)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(WorkOrder), System.Diagnostics.TraceEventType.Error, ex);
                errorMsg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The name of the column that records the card serial numbers an instruction encoded.
        /// </summary>
        public static string CreateCsnNameForWorkInstruction(IDataManager dataManager, IWorkOrderInstruction workInstruction)
        {
            return dataManager.DynamicWorkOrderDataMan.CreateValidColumnName(string.Format("CSN_{0}_{1}", workInstruction.PluginID, workInstruction.InstructionID));
        }

        /// <summary>
        /// Creates the record table of the work order (WorkOrderID, the execution columns, the format fields and custom data of its
        /// instructions, a CSN column per instruction), or adds the columns an existing table lacks.
        /// columnList holds every column by name; missingColumnNames the ones added to an existing table.
        /// </summary>
        public static bool CreateWorkOrderDataTable(IDataManager dataManager, WorkOrder workOrder, out SortedList<string, DataColumn> columnList, out ICollection<string> missingColumnNames)
        {
            IDynamicWorkOrderDataManager tables = dataManager.DynamicWorkOrderDataMan;
            columnList = new SortedList<string, DataColumn>();
            missingColumnNames = new List<string>();
            columnList.Add(RECORD_ID_COLUMN, new DataColumn(RECORD_ID_COLUMN, typeof(long)));
            // What the work order control records of each execution: how often, when (ticks) and
            // which instructions.
            AddColumn(columnList, "Encode_Count", typeof(long));
            AddColumn(columnList, "Encode_Date", typeof(long));
            AddColumn(columnList, "Encoded_Work_Instruction_Ids", typeof(string));

            foreach (IWorkOrderInstruction instruction in workOrder.WorkInstructions)
            {
                if ((instruction.DataType == DataType.Custom) && instruction.CustomInfo != null && !instruction.CustomInfo.UseElbetoAccessFormat)
                {
                    AddColumn(columnList, tables.CreateValidColumnName(instruction.CustomInfo.FieldName), typeof(byte[]));
                }
                else if (instruction.FormatInfo != null)
                {
                    foreach (FormatParameter parameter in instruction.FormatInfo.FormatParams)
                        AddColumn(columnList, tables.CreateValidColumnName(parameter.ParamName), typeof(long));
                }
                AddColumn(columnList, CreateCsnNameForWorkInstruction(dataManager, instruction), typeof(string));
            }

            if (!tables.TableExists(workOrder.Name))
            {
                return tables.CreateTable(workOrder.Name, new List<DataColumn>(columnList.Values), RECORD_ID_COLUMN);
            }

            List<DataColumn> missing = new List<DataColumn>();
            foreach (DataColumn column in columnList.Values)
            {
                if (!tables.ColumnExists(workOrder.Name, column.ColumnName))
                {
                    missing.Add(new DataColumn(column.ColumnName, column.DataType));
                    missingColumnNames.Add(column.ColumnName);
                }
            }
            return missing.Count == 0 || tables.AddColumnsToTable(workOrder.Name, missing);
        }

        private static void AddColumn(SortedList<string, DataColumn> columns, string name, Type type)
        {
            if (!columns.ContainsKey(name))
                columns.Add(name, new DataColumn(name, type));
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlElement element = (XmlElement)new XmlDocument().ReadNode(reader);
            Name = element.GetAttribute("Name");
            WorkInstructions = new List<IWorkOrderInstruction>();
            foreach (XmlElement instructionElement in element.SelectNodes("WorkInstruction"))
            {
                uint pluginID = uint.Parse(instructionElement.GetAttribute("PluginID"));
                if (!PluginManager.Instance.PluginList.ContainsKey(pluginID))
                {
                    throw new InvalidOperationException(string.Format("The technology plug-in {0} of work order '{1}' is not installed.", pluginID, Name));
                }
                IWorkOrderInstruction instruction = PluginManager.Instance.PluginList[pluginID].CreateWorkOrderInstruction();
                using (XmlReader instructionReader = XmlReader.Create(new StringReader(instructionElement.OuterXml)))
                {
                    instructionReader.MoveToContent();
                    instruction.ReadXml(instructionReader);
                }
                WorkInstructions.Add(instruction);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Name);
            foreach (IWorkOrderInstruction instruction in WorkInstructions)
            {
                writer.WriteStartElement("WorkInstruction");
                instruction.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
