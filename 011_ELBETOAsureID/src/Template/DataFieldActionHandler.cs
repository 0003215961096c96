/*
 * Keeps pending field actions in first-in, first-out order, stamps each one with an increasing ID,
 * and later applies them all against a new card database for a template. Callers enqueue actions
 * and may drop one by its ID before running ProcessDataFieldActions, which empties the queue.
 * Reset discards everything and restarts the numbering.
 */
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    public class DataFieldActionHandler
	{
		#region member variables
		private Queue<IDataFieldAction> m_dataFieldQueue = new Queue<IDataFieldAction>();
        /// <summary>
        /// Next ID to hand out. It starts at 1 and returns to 1 on Reset.
        /// </summary>
        private uint curActionID = 1;
		#endregion	// member variables

        #region constructors/finalizers
        public DataFieldActionHandler()
        {
        }
        #endregion // constructors/finalizers

        #region properties
        internal Queue<IDataFieldAction> DataFieldQueue
        {
            get { return m_dataFieldQueue; }
            set { m_dataFieldQueue = value; }
        }
        #endregion // properties

        #region methods/events
        public uint EnqueueAction(IDataFieldAction action)
        {
            action.ActionID = CreateActionID();
            m_dataFieldQueue.Enqueue(action);
            return action.ActionID;
        }

		public void ProcessDataFieldActions(string templateName, DataFieldManager dataFieldManager)
		{
            // The card database is replaced before any action runs, because each action's
            // ProcessDataFieldAction reads dataFieldManager.CardDatabase.
            dataFieldManager.CardDatabase = new CardData.CardDatabase(templateName, dataFieldManager);

			if (m_dataFieldQueue.Count > 0)
			{
                while (m_dataFieldQueue.Count > 0)
                {
                    // The action is taken off the queue before UpdateAction runs, so UpdateAction
                    // only sees actions queued after it. Null and invalid actions are dropped
                    // without running.
                    IDataFieldAction action = m_dataFieldQueue.Dequeue();
                    if (action != null)
                    {
                        if (action.IsValidAction)
                        {
                            action.UpdateAction(this);
                            action.ProcessDataFieldAction(this, dataFieldManager);
                        }
                    }
                }
			}
		}

        private uint CreateActionID()
        {
            uint actionID = curActionID;
            curActionID++;
            return actionID;
        }

        public void RemoveAction(uint removeID)
        {
            // Rebuilds the queue and keeps its order: with IDs 1, 2 and 3 queued, RemoveAction(2)
            // leaves 1 then 3. Null entries are dropped too, and an unknown ID leaves the other
            // actions as they were.
            Queue<IDataFieldAction> tempQueue = new Queue<IDataFieldAction>(m_dataFieldQueue.Count);
            while (m_dataFieldQueue.Count > 0)
            {
                IDataFieldAction action = m_dataFieldQueue.Dequeue();
                if (action != null)
                {
                    if (action.ActionID != removeID)
                    {
                        tempQueue.Enqueue(action);
                    }
                }
            }
            while (tempQueue.Count > 0)
            {
                m_dataFieldQueue.Enqueue(tempQueue.Dequeue());
            }
        }
        #endregion // methods/events

        #region Utilities
        public void Reset()
        {
            m_dataFieldQueue.Clear();
            this.curActionID = 1;
        }
        #endregion // Utilities
    }
}
