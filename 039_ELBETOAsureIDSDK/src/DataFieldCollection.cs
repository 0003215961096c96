using System.Collections.Generic;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Provides a collection of <see cref="DataField"/> objects.
    /// </summary>
    public class DataFieldCollection : Dictionary<string, DataField>
    {
        /// <summary>
        /// Gets the template.
        /// </summary>
        public Template Template { get; private set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="DataFieldCollection"/> object.
        /// </summary>
        /// <param name="template">The template to use to build the collection of data fields.</param>
        public DataFieldCollection(Template template)
        {
            Template = template;

            foreach (var templateField in template.CardTemplate.DataFieldManager)
            {
                // A list field that appears in the first card face's field list takes that entry's
                // field type instead of List.
                if (templateField.FieldType == DataFieldType.List)
                {
                    var IsPresent = false;
                    foreach (var templateData in template.CardTemplate.Cards[0].TemplateDataFieldList)
                    {
                        if(templateData.FieldName == templateField.Name)
                        {
                            IsPresent = true;
                            // A template field name that appears twice makes Dictionary.Add throw.
                            this.Add(templateField.Name, new DataField(templateField, templateData.FieldType));
                            break;
                        }
                    }

                    if(IsPresent)
                    {
                        // Skips the general add below so the same key is not added twice.
                        continue;
                    }
                }

                // Bitmap fields never become data fields, so cards built from this collection
                // carry no image values.
                if (templateField.FieldType != DataFieldType.Bitmap)
                {
                    Add(templateField.Name, new DataField(templateField, templateField.FieldType));
                }
            }
        }

        /// <summary>
        /// Gets the specified data field using the associated database name.
        /// </summary>
        /// <param name="dbName">The database name.</param>
        /// <returns>The data field.</returns>
        public DataField GetDataFieldByDbName(string dbName)
        {
            // This is a linear search that returns the first match, or null when no field has that
            // database name.
            foreach (var dataField in Values)
            {
                if (dataField.DbName == dbName)
                    return dataField;
            }

            return null;
        }
    }
}
