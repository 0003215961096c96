/*
 * Wraps application entries from several encoding sources into one shape with an ID, name,
 * category and read/write flags. GetAppFieldAccess turns those flags into a FieldAccess value.
 */
using ELBETO.iDirector;

namespace ELBETO.AsureID.Template.Objects
{
    public class TechnologyApplicationInfo
    {
        public uint ID { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public bool Readable { get; set; }
        public bool Writable { get; set; }

        public TechnologyApplicationInfo(DirApplicationObject appObj)
        {
            this.ID = appObj.ID;
            this.Name = appObj.Name;
            this.Category = appObj.Category;
            // Read and write access come from the application root's access level, and anything
            // other than Denied counts as allowed.
            Readable = (appObj.Root.GetAccessLevel(AccessType.Read) != AccessLevel.Denied);
            Writable = (appObj.Root.GetAccessLevel(AccessType.Write) != AccessLevel.Denied);
        }

        public TechnologyApplicationInfo(CommandLineEncodingApplication cmdLineApp)
        {
            this.ID = cmdLineApp.ID;
            this.Name = cmdLineApp.Name;
            // Command-line, iClass SE and mini encoding applications are all treated as write-only
            // with an empty category.
            this.Category = string.Empty;
            this.Readable = false;
            this.Writable = true;
        }

        public TechnologyApplicationInfo(iClassSeEncodingApplication iClassSeApp)
        {
            this.ID = iClassSeApp.AppID;
            // Falls back to an empty name when the application has no work instruction.
            this.Name = iClassSeApp.ApplicationWorkInstruction != null ? iClassSeApp.ApplicationWorkInstruction.Description : string.Empty;
            this.Category = string.Empty;
            this.Readable = false;
            this.Writable = true;
        }

        public TechnologyApplicationInfo(MiniEncodingApplication miniAppEncoding)
        {
            this.ID = miniAppEncoding.ID;
            this.Name = miniAppEncoding.Name;
            this.Category = string.Empty;
            this.Readable = false;
            this.Writable = true;
        }

        public TechnologyApplicationInfo(uint appID, string name, string category, bool readable, bool writable)
        {
            this.ID = appID;
            this.Name = name;
            this.Category = category;
            this.Readable = readable;
            this.Writable = writable;
        }

        public FieldAccess GetAppFieldAccess()
        {
            // Writable and readable gives Read_Write, and writable alone gives Write. Not writable
            // gives Read whatever Readable holds, so a directory application denied both read and
            // write still maps to Read.
            return Writable ? (Readable ? FieldAccess.Read_Write : FieldAccess.Write) : FieldAccess.Read;
        }
    }
}
