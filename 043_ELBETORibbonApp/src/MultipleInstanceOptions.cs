namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Determines what action to take when multiple instances of an application are executed.
    /// </summary>
    public class MultipleInstanceOptions
    {
        #region Private v. Variables
        private MultipleInstanceAction m_action;
        #endregion

        /// <summary>
        /// Initializes a new MultipleInstanceOptions.
        /// </summary>
        internal MultipleInstanceOptions() : this(MultipleInstanceAction.ActivateFirstInstance)
        {
        }

        /// <summary>
        /// Initializes a new MultipleInstanceOptions.
        /// </summary>
        /// <param name="action">The action to take when multiple instances of an application are detected.</param>
        public MultipleInstanceOptions(MultipleInstanceAction action)
        {
            this.m_action = action;
        }

        #region Internal Properties
        /// <summary>
        /// Read only inside this assembly. The parameterless constructor, used by the RibbonApp.Run
        /// overloads without options, sets ActivateFirstInstance.
        /// </summary>
        internal MultipleInstanceAction Action
        {
            get
            {
                return m_action;
            }
        }
        #endregion
    }
}
