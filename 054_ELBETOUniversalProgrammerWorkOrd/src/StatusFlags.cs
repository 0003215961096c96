using System;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// An enum indicating which fields should be displayed in the status control.
    /// </summary>
    [FlagsAttribute]
    public enum StatusFlags
    {
        /// <summary>
        /// No fields will be shown in the status control.
        /// </summary>
        None = 0,
        /// <summary>
        /// The Credential Counter will be shown in the status control.
        /// </summary>
        CredentialCounter = 1,
        /// <summary>
        /// The Connection info will be shown in the status control.
        /// </summary>
        ConnectionInfo = 2
    }
}
