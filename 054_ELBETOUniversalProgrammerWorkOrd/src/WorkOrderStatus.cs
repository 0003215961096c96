using System;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// Enum containing status values that determine enabled/disabled state
    /// of Work Order Programming user interface controls.
    /// </summary>
    [FlagsAttribute]
    public enum WorkOrderStatus
    {
        /// <summary>
        /// Allow nothing
        /// </summary>
        None                   = 0,  
        /// <summary>
        /// Work Order Creation allowed
        /// </summary>
        AllowWorkOrderCreation = 1,  
        /// <summary>
        /// Work order DB operations allowed
        /// </summary>
        AllowDbOperations      = 2,  
        /// <summary>
        /// Work order programming allowed
        /// </summary>
        AllowWorkOrderExecution= 4,
        /// <summary>
        /// Work order read back allowed
        /// </summary>
        AllowReadBack          = 8,
        /// <summary>
        /// The names the applet uses: a work order can be created or opened
        /// </summary>
        Open                   = AllowWorkOrderCreation,
        /// <summary>
        /// No work order is open: only creating or opening one is allowed
        /// </summary>
        Closed                 = AllowWorkOrderCreation,
        /// <summary>
        /// Records can be added, removed and exported
        /// </summary>
        HasRecords             = AllowDbOperations,
        /// <summary>
        /// The work order can be executed
        /// </summary>
        ReadyForExecution      = AllowWorkOrderExecution,
        /// <summary>
        /// Executed records can be read back
        /// </summary>
        HasExecutedRecords     = AllowReadBack
    }
}
