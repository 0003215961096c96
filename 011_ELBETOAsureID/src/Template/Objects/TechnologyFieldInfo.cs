/*
 * Adapts encoding parameters from command-line, directory, iClass SE and mini encoding sources
 * into one field description with an ID, name, linked data field and read/write flags.
 * UseDescription is true only for command-line parameters, which are the only ones given a built
 * Description. Command-line fields are write-only, while the other sources derive both flags from
 * their own access data.
 */
using ELBETO.iDirector;

namespace ELBETO.AsureID.Template.Objects
{
    public class TechnologyFieldInfo
    {
        public uint ID { get; set; }
        public string Name { get; set; }
        public string LinkedDataFieldName { get; set; }
        public string Description { get; set; }
        public bool UseDescription { get; set; }
        public bool Readable { get; private set; }
        public bool Writable { get; private set; }

        public TechnologyFieldInfo(CommandLineParameter param)
        {
            this.ID = param.ID;
            this.Name = param.Name;
            this.UseDescription = true;
            this.Readable = false;
            this.Writable = true;

            // The description depends on the parameter kind. Static text shows the prefix and its
            // text. A linked parameter shows the prefix and the field name in double angle
            // brackets, e.g. prefix "-n" and field "Name" give "-n <<Name>>". Any other kind shows
            // only the prefix.
            if (param is CommandLineParameterStaticText)
            {
                this.Description = string.Format("{0} {1}", param.CommandPrefix, param.CommandText);
            }
            else if (param is CommandLineParameterDataFieldLinked)
            {
                this.LinkedDataFieldName = (param as CommandLineParameterDataFieldLinked).LinkedDataFieldName;
                this.Description = string.Format("{0} <<{1}>>", param.CommandPrefix, this.LinkedDataFieldName);
            }
            else
            {
                this.Description = param.CommandPrefix;
            }
        }

        /// <summary>
        /// Directory fields take the linked data field name from the caller and derive each flag
        /// from the field's own access level, with anything other than Denied allowed.
        /// </summary>
        public TechnologyFieldInfo(DirObject fieldObj, string linkedDataFieldName)
        {
            this.ID = fieldObj.ID;
            this.Name = fieldObj.Name;
            this.LinkedDataFieldName = linkedDataFieldName;
            this.UseDescription = false;
            this.Readable = (fieldObj.GetAccessLevel(AccessType.Read) != AccessLevel.Denied);
            this.Writable = (fieldObj.GetAccessLevel(AccessType.Write) != AccessLevel.Denied);
        }

        public TechnologyFieldInfo(iClassSeEncodingParameter formatParam, uint id)
        {
            this.ID = id;
            this.Name = formatParam.Name;
            this.LinkedDataFieldName = formatParam.LinkedDataFieldName;
            this.UseDescription = false;
            // Read_Write sets both flags, Read or Write sets only its own, and any other access
            // value clears both.
            this.Readable = formatParam.AccessType == FieldAccess.Read || formatParam.AccessType == FieldAccess.Read_Write;
            this.Writable = formatParam.AccessType == FieldAccess.Write || formatParam.AccessType == FieldAccess.Read_Write;
        }

        public TechnologyFieldInfo(MiniEncodingParameter formatParam, uint id)
        {
            this.ID = id;
            this.Name = formatParam.Name;
            this.LinkedDataFieldName = formatParam.LinkedDataFieldName;
            this.UseDescription = false;
            // Same mapping as the iClass SE constructor: the ID comes from the caller, not from
            // the parameter.
            this.Readable = formatParam.AccessType == FieldAccess.Read || formatParam.AccessType == FieldAccess.Read_Write;
            this.Writable = formatParam.AccessType == FieldAccess.Write || formatParam.AccessType == FieldAccess.Read_Write;
        }
    }
}
