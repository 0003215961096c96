using System;
using System.Collections.Generic;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// New class for TemplateError
    /// Contains the severity of the Error,where within the card the error occurred and what the message is
    /// </summary>
    public class TemplateError
    {
        /// <summary>
        /// Public fields rather than properties, so callers read and set them directly.
        /// </summary>
        public ErrorSeverity severity;
        public Module moduleType;
        public String moduleName = "";
        public String errorMsg = "";
        public String errorMsg2 = "";
        /// <summary>
        /// Constructor for TemplateError
        /// </summary>
        /// <param name="sev"></param>
        /// <param name="module"> </param>
        /// <param name="modName"></param>
        /// <param name="msg"></param>
        /// <param name="msg2"></param>
        public TemplateError(ErrorSeverity sev, Module module, String modName, String msg, String msg2)
        {
            severity = sev;
            moduleType = module;
            moduleName = modName;
            errorMsg = msg;
            errorMsg2 = msg2;
        }
    }
    /// <summary>
    /// List of TemplateErrors
    /// </summary>
    public class TemplateErrorList: List<TemplateError>
    {
    }
}
