using System.Collections.Generic;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.Template;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The card designer's undo and redo (017's CardActionHandler), which every design change
    /// goes through.
    /// </summary>
    public class CardDesignTests
    {
        /// <summary>
        /// A change that records which way it was last applied.
        /// </summary>
        private sealed class RecordedChange : IUndoRedoAction
        {
            private readonly string m_name;
            private readonly List<string> m_log;

            internal RecordedChange(string name, List<string> log)
            {
                m_name = name;
                m_log = log;
            }

            public void Undo(DataFieldActionHandler dataFieldActionHandler) { m_log.Add("undo " + m_name); }
            public void Redo(DataFieldActionHandler dataFieldActionHandler) { m_log.Add("redo " + m_name); }
            public void Dispose() { m_log.Add("drop " + m_name); }
        }

        [Fact]
        public void UndoRevertsTheLastChangeRedoReappliesItAndANewChangeDropsTheRedo()
        {
            List<string> log = new List<string>();
            List<string> status = new List<string>();
            CardActionHandler handler = new CardActionHandler();
            DataFieldActionHandler dataFields = new DataFieldActionHandler();
            int modified = 0;
            handler.CardModified += delegate { modified++; };
            handler.UndoRedoStatusChanged += (s, e) => status.Add(e.UndoAvailable + "/" + e.RedoAvailable);

            handler.Push(new RecordedChange("move", log));
            handler.Push(new RecordedChange("resize", log));
            handler.Undo(dataFields);
            handler.Undo(dataFields);
            handler.Redo(dataFields);
            Assert.Equal(new[] { "undo resize", "undo move", "redo move" }, log);
            Assert.Equal(new[] { "True/False", "True/False", "True/True", "False/True", "True/True" }, status);

            // A new change after an undo drops what could have been redone.
            handler.Push(new RecordedChange("delete", log));
            Assert.Equal("drop resize", log[3]);
            Assert.False(handler.RedoAvailable);
            handler.Redo(dataFields);
            Assert.Equal(4, log.Count);
            Assert.Equal(6, modified);
        }
    }
}
