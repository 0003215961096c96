using System;
using System.Collections.Generic;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The undo and redo stacks of a card design. Every action pushed clears the redo stack;
    /// undo moves the latest action to the redo stack and redo moves it back. Each change raises
    /// CardModified and UndoRedoStatusChanged.
    /// </summary>
    internal class CardActionHandler
    {
        private Stack<IUndoRedoAction> m_undoStack = new Stack<IUndoRedoAction>();
        private Stack<IUndoRedoAction> m_redoStack = new Stack<IUndoRedoAction>();

        public event EventHandler<UndoRedoStatusChangeEventArgs> UndoRedoStatusChanged;
        public event EventHandler<CardModifiedEventArgs> CardModified;
        public event EventHandler UndoPerformed;
        public event EventHandler RedoPerformed;

        internal bool UndoAvailable
        {
            get { return m_undoStack.Count > 0; }
        }

        internal bool RedoAvailable
        {
            get { return m_redoStack.Count > 0; }
        }

        /// <summary>
        /// Records a change that has been (or is about to be) made.
        /// </summary>
        internal void Push(IUndoRedoAction action)
        {
            if (action == null)
                return;

            m_undoStack.Push(action);
            ClearStack(m_redoStack);
            NotifyCardModified();
            FireUndoRedoStatusChanged();
        }

        internal void Undo(DataFieldActionHandler dataFieldActionHandler)
        {
            if (m_undoStack.Count == 0)
                return;

            IUndoRedoAction action = m_undoStack.Pop();
            action.Undo(dataFieldActionHandler);
            m_redoStack.Push(action);

            if (UndoPerformed != null)
                UndoPerformed(this, EventArgs.Empty);
            NotifyCardModified();
            FireUndoRedoStatusChanged();
        }

        internal void Redo(DataFieldActionHandler dataFieldActionHandler)
        {
            if (m_redoStack.Count == 0)
                return;

            IUndoRedoAction action = m_redoStack.Pop();
            action.Redo(dataFieldActionHandler);
            m_undoStack.Push(action);

            if (RedoPerformed != null)
                RedoPerformed(this, EventArgs.Empty);
            NotifyCardModified();
            FireUndoRedoStatusChanged();
        }

        /// <summary>
        /// Forgets every action, e.g. when another template is loaded.
        /// </summary>
        internal void Clear()
        {
            ClearStack(m_undoStack);
            ClearStack(m_redoStack);
            FireUndoRedoStatusChanged();
        }

        internal void NotifyCardModified()
        {
            if (CardModified != null)
                CardModified(this, new CardModifiedEventArgs());
        }

        private void FireUndoRedoStatusChanged()
        {
            if (UndoRedoStatusChanged != null)
                UndoRedoStatusChanged(this, new UndoRedoStatusChangeEventArgs(UndoAvailable, RedoAvailable));
        }

        private static void ClearStack(Stack<IUndoRedoAction> stack)
        {
            while (stack.Count > 0)
                stack.Pop().Dispose();
        }
    }

    /// <summary>
    /// Raised whenever an undoable change (or a change that marks the card modified) is made.
    /// </summary>
    public class CardModifiedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Tells whether undo and redo are available after the undo stacks changed.
    /// </summary>
    public class UndoRedoStatusChangeEventArgs : EventArgs
    {
        public UndoRedoStatusChangeEventArgs(bool undoAvailable, bool redoAvailable)
        {
            UndoAvailable = undoAvailable;
            RedoAvailable = redoAvailable;
        }

        public bool UndoAvailable { get; private set; }
        public bool RedoAvailable { get; private set; }
    }
}
