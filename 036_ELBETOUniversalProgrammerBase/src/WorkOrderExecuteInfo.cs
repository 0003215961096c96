using System;
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// What an instruction needs from the host when it runs: the encoder, the keys known for it,
    /// the formats, the instructions before it and where to report progress.
    /// </summary>
    [Serializable]
    public class WorkOrderExecuteInfo
    {
        public string EncoderName { get; set; }
        public EncoderKeyReference KeyRef { get; set; }
        public IFormatStore FormatStore { get; set; }
        public ICrossAppDomainProgressNotifier ProgressNotifier { get; set; }
        public int BatchIndex { get; set; }
        public List<IWorkOrderInstruction> PreviousWorkInstructions { get; set; }

        /// <summary>
        /// True when no instruction ran before this one in the work order.
        /// </summary>
        public bool IsFirstWorkInstruction
        {
            get { return PreviousWorkInstructions == null || PreviousWorkInstructions.Count == 0; }
        }

        public WorkOrderExecuteInfo(string encoderName, IList<Key> knownKeys, IList<KeySetItem> keySetItems, IList<Key> customerKeys,
            IFormatStore formatStore, ICrossAppDomainProgressNotifier progressNotifier)
            : this(encoderName, knownKeys, keySetItems, customerKeys, 0, null, formatStore, progressNotifier)
        {
        }

        public WorkOrderExecuteInfo(string encoderName, IList<Key> knownKeys, IList<KeySetItem> keySetItems, IList<Key> customerKeys,
            int batchIndex, List<IWorkOrderInstruction> previousWorkInstructions, IFormatStore formatStore, ICrossAppDomainProgressNotifier progressNotifier)
        {
            EncoderName = encoderName;
            KeyRef = new EncoderKeyReference(encoderName, knownKeys, keySetItems, customerKeys);
            BatchIndex = batchIndex;
            PreviousWorkInstructions = previousWorkInstructions;
            FormatStore = formatStore;
            ProgressNotifier = progressNotifier;
        }
    }
}
