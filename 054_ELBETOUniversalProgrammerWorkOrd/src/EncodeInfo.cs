using System.Collections.Generic;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// What the encode thread runs: one work instruction of the work order, the plug-in that
    /// executes it and the instructions before it (null for the first one).
    /// </summary>
    public class EncodeInfo
    {
        public ITechnologyPlugin TechPlugin { get; private set; }
        public IWorkOrderInstruction WorkInstruction { get; private set; }
        public bool ReadBackMode { get; private set; }
        public ProgressDialog ProgressDlg { get; private set; }
        public List<IWorkOrderInstruction> PreviousWorkInstructions { get; private set; }

        public bool IsFirstWorkInstruction
        {
            get { return PreviousWorkInstructions == null || PreviousWorkInstructions.Count == 0; }
        }

        public EncodeInfo(ITechnologyPlugin techPlugin, IWorkOrderInstruction workInstruction, bool readBackMode, ProgressDialog progressDlg, List<IWorkOrderInstruction> previousWorkInstructions)
        {
            TechPlugin = techPlugin;
            WorkInstruction = workInstruction;
            ReadBackMode = readBackMode;
            ProgressDlg = progressDlg;
            PreviousWorkInstructions = previousWorkInstructions;
        }
    }
}
