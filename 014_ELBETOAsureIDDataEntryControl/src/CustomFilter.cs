using System;
using System.Collections.Generic;
using System.Text;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// The columns a template's quick filter offers, saved under "CustomFilter" + the template
    /// name as '|'-separated "field=type" entries (read back by GetFilterColumnsAndTypes).
    /// </summary>
    public class CustomFilter
    {
        public CustomFilter(Dictionary<string, DataFieldType> columnAndTypes, string templateName)
        {
            ColumnAndTypes = columnAndTypes;
            TemplateName = templateName;
        }

        public Dictionary<string, DataFieldType> ColumnAndTypes { get; private set; }

        public string TemplateName { get; private set; }

        public string ConfigKey
        {
            get { return "CustomFilter" + TemplateName; }
        }

        public override string ToString()
        {
            StringBuilder value = new StringBuilder();
            foreach (KeyValuePair<string, DataFieldType> column in ColumnAndTypes)
                value.Append(column.Key).Append('=').Append(column.Value).Append('|');
            return value.ToString();
        }
    }
}
