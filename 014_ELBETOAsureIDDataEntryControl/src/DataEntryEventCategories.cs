namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// Defines the possible categories of events that will be fired by the Data Entry control form.
    /// </summary>
    public enum DataEntryEventCategories
    {
        /// <summary>
        /// Event indicating that a template will be opened.
        /// </summary>
        actionOpenTemplate,

        /// <summary>
        /// Event indicating that the Open Template Dialog will be displayed.
        /// </summary>
        actionOpenTemplateDialog,

        /// <summary>
        /// Event indicating that the layout view will be set.
        /// </summary>
        actionSetLayoutView,

        /// <summary>
        /// Event indicating that a row will be focused.
        /// </summary>
        actionFocusRow,

        /// <summary>
        /// Event indicating that the unique flag has been checked for a field in the template.
        /// </summary>
        actionUniqueActive,

        /// <summary>
        /// Event indicating that a live link has been activated for a field in the template.
        /// </summary>
        actionLiveLinkActive,

        /// <summary>
        /// Event indicating that multi-live link has been activated for a field in the template.
        /// </summary>
        actionMultiLiveLinkActive,

        /// <summary>
        /// Event indicating that a card will be printed.
        /// </summary>
        actionPrintCard,

        /// <summary>
        /// Event indicating that the the preview dialog will be displayed.
        /// </summary>
        actionPreviewCard,

        /// <summary>
        /// Event indicating that modifications have been made to the database.
        /// </summary>
        dataModified,

        /// <summary>
        /// The applet's names for the categories above, in the same order.
        /// </summary>
        All = actionOpenTemplate,
        CreateTemplate = actionOpenTemplateDialog,
        ChangeView = actionSetLayoutView,
        EditRecord = actionFocusRow,
        ArchiveRecord = actionUniqueActive,
        AddRecord = actionLiveLinkActive,
        CurrentCardChanged = actionMultiLiveLinkActive,
        CardPrint = actionPrintCard,
        CardPreview = actionPreviewCard,
        AppletModified = dataModified
    }
}
