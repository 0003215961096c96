using System;

namespace ELBETO.AsureID.ImportExportUtil
{
    /// <summary>
    /// Carries a progress or error message for import and export events. The message cannot change
    /// after construction.
    /// </summary>
    public class ImportExportEventArgs : EventArgs
    {
        /// <summary>
        /// This is a message that contains meaningful information about what is going on during import/export 
        /// </summary>
        string _Message = string.Empty;
        public string Message
        {
            get { return _Message; }
        }

        public ImportExportEventArgs( string Message )
        {
            _Message = Message;
        }
    }
}
