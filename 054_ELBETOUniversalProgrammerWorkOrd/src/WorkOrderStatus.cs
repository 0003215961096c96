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
        AllowReadBack          = 8
    }
}
