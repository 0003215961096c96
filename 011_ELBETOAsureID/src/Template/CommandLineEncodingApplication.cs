/*
 * Holds the settings for running an external executable as an encoding step, together with an
 * ordered list of CommandLineParameter objects. AddParameter gives each new parameter an ID one
 * above the highest ID in the list and a name built from that ID. GetParameter and RemoveParameter
 * find a parameter by scanning the list for its ID. Quoting is on by default, spacing is off,
 * errors abort everything, and one retry attempt is set.
 */
using System.Collections.Generic;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template
{
    public class CommandLineEncodingApplication
    {
        #region Constructor
        public CommandLineEncodingApplication()
        {
        }
        #endregion

        #region Properties
        private string _name = Resources.CommandLineApplicationName;
        private List<CommandLineParameter> _encodeParams = new List<CommandLineParameter>();
        private bool _addQuotesAroundParameters = true;
        private bool _spaceBeforeParameterValue = false;
        private bool _suppressErrorMessages = false;
        private bool _userPromptToContinue = false;
        private CommandLineErrorHandling _errorHandleMode = CommandLineErrorHandling.AbortAll;
        private uint _numRetryAttempts = 1;

        public uint ID { get; set; }
        public PrinterDockCommandType PrintDockCommand { get; set; }
        public bool UseExecutableReturnCode { get; set; }
        public int ExecutableOkReturnCode { get; set; }
        public int PostFeedDelayInMS { get; set; }
        public string ReturnFilePath { get; set; }
        public string ReadFilePath { get; set; }
        public string ExecutablePath { get; set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public CommandLineErrorHandling ErrorHandleMode
        {
            get { return _errorHandleMode; }
            set { _errorHandleMode = value; }
        }

        public uint NumRetryAttempts
        {
            get { return _numRetryAttempts; }
            set { _numRetryAttempts = value; }
        }

        public bool UserPromptToContinue
        {
            get { return _userPromptToContinue; }
            set { _userPromptToContinue = value; }
        }

        public bool SuppressErrorMessages
        {
            get { return _suppressErrorMessages; }
            set { _suppressErrorMessages = value; }
        }

        public bool AddQuotesAroundParameters
        {
            get { return _addQuotesAroundParameters; }
            set { _addQuotesAroundParameters = value; }
        }

        public bool SpaceBeforeParameterValue
        {
            get { return _spaceBeforeParameterValue; }
            set { _spaceBeforeParameterValue = value; }
        }

        public List<CommandLineParameter> EncodeParams
        {
            get { return _encodeParams; }
            // Replacing the list is allowed. Setting it to null makes AddParameter, GetParameter
            // and RemoveParameter throw when they enumerate it.
            set { _encodeParams = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scans every parameter for the largest ID. For example, IDs 1, 4 and 2 give 5, and an
        /// empty list gives 1. A freed ID is reused only when it was the highest, and this method
        /// never returns 0.
        /// </summary>
        private uint GetNextAvailableParamID()
        {
            uint highestID = 0;
            foreach (CommandLineParameter parameter in EncodeParams)
            {
                if (parameter.ID > highestID)
                {
                    highestID = parameter.ID;
                }
            }
            return highestID + 1;
        }

        public void AddParameter(CommandLineParameter parameter)
        {
            // Overwrites any ID and Name the caller had already set. For example, the third
            // parameter added to an empty list gets ID 3 and the resource prefix followed by " 3".
            parameter.ID = GetNextAvailableParamID();
            parameter.Name = string.Format("{0} {1}", Resources.CommandLineParameterNamePrefix, parameter.ID);
            EncodeParams.Add(parameter);
        }

        /// <summary>
        /// Returns false when no parameter has this ID. When IDs repeat, only the first match is
        /// removed.
        /// </summary>
        public bool RemoveParameter(uint paramID)
        {
            CommandLineParameter parameter = GetParameter(paramID);
            if (parameter != null)
            {
                return EncodeParams.Remove(parameter);
            }
            return false;
        }

        /// <summary>
        /// Linear scan that returns the first parameter with the ID, or null if none has it.
        /// </summary>
        public CommandLineParameter GetParameter(uint paramID)
        {
            foreach (CommandLineParameter parameter in EncodeParams)
            {
                if (parameter.ID == paramID)
                {
                    return parameter;
                }
            }
            return null;
        }
        #endregion
    }
}
