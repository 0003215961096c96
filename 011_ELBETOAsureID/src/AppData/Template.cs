/*
 * Maps one template row of a card record set onto properties. These are the encoded design file,
 * two layout blobs, the card's technology, size, sides and orientation, the linked data view, and
 * who created and last changed the template and when. The four card settings are stored as 64-bit
 * numbers and are turned into the template enums here.
 */
using System;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// One stored template: its encoded design, the data entry layouts and the card it makes.
    /// </summary>
    public class Template
    {
        public Template()
        {
            Name = string.Empty;
            CreateBy = string.Empty;
            ModifyBy = string.Empty;
        }

        /// <summary>
        /// Reads the row at recordIndex by column name. Past the last record only the three strings
        /// are set: the byte arrays stay null, the enums and IDs 0, and both dates
        /// DateTime.MinValue.
        /// </summary>
        public Template(CardRecordSet cardRecordSet, int recordIndex) : this()
        {
            if (recordIndex < cardRecordSet.CardRecords.Count)
            {
                TemplateID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "TemplateID");
                Name = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Name");
                Design = DA.GetFieldByteValue(cardRecordSet, recordIndex, "Design");
                Layout = DA.GetFieldByteValue(cardRecordSet, recordIndex, "Layout");
                GridLayout = DA.GetFieldByteValue(cardRecordSet, recordIndex, "GridLayout");
                // These are plain casts, so a stored number with no matching enum member becomes
                // an unnamed enum value rather than raising an error. Code reading these
                // properties may therefore meet values outside the declared names.
                CardTechnology = (ELBETO.AsureID.Template.TechnologyType)DA.GetFieldInt64Value(cardRecordSet, recordIndex, "CardTechnology");
                CardSize = (ELBETO.AsureID.Template.CardSize)DA.GetFieldInt64Value(cardRecordSet, recordIndex, "CardSize");
                CardSide = (ELBETO.AsureID.Template.CardNumberOfSides)DA.GetFieldInt64Value(cardRecordSet, recordIndex, "CardSide");
                CardOrientation = (ELBETO.AsureID.Template.CardOrientation)DA.GetFieldInt64Value(cardRecordSet, recordIndex, "CardOrientation");
                DataViewID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "DataViewID");
                CreateBy = DA.GetFieldStringValue(cardRecordSet, recordIndex, "CreateBy");
                CreateDateTime = DA.GetFieldDateValue(cardRecordSet, recordIndex, "CreateDateTime");
                ModifyBy = DA.GetFieldStringValue(cardRecordSet, recordIndex, "ModifyBy");
                ModifyDateTime = DA.GetFieldDateValue(cardRecordSet, recordIndex, "ModifyDateTime");
            }
        }

        public long TemplateID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The template file, KeyEncoder-encoded unless Config DisableEncryption is set.
        /// </summary>
        public byte[] Design { get; set; }
        public byte[] Layout { get; set; }
        public byte[] GridLayout { get; set; }
        public ELBETO.AsureID.Template.TechnologyType CardTechnology { get; set; }
        public ELBETO.AsureID.Template.CardSize CardSize { get; set; }
        public ELBETO.AsureID.Template.CardNumberOfSides CardSide { get; set; }
        public ELBETO.AsureID.Template.CardOrientation CardOrientation { get; set; }
        /// <summary>
        /// Links the template to a data view by its ID; it stays 0 when no row was loaded.
        /// </summary>
        public long DataViewID { get; set; }
        public string CreateBy { get; set; }
        public DateTime CreateDateTime { get; set; }
        public string ModifyBy { get; set; }
        public DateTime ModifyDateTime { get; set; }
    }
}
