/*
 * Keeps two list boxes in step with the template's data fields: an available list built from every
 * supported field of the design control, and an active list of chosen fields that the add and
 * remove buttons, or the SelectedFields setter, move items into and out of. Assigning
 * DataSourceManager subscribes to the design control's ObjectModified event and fills the
 * available list, so SupportedDataFieldTypes and SupportsTextLabels should be set first, because
 * the filter reads them at that moment. Later additions and field renames are pushed into the
 * lists through events, while the lists show display names and SelectedFields returns internal
 * names. The hyperlinks ask the DataSourceManager to create new fields, and on a Solo license the
 * data field link is disabled once the limit is reached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardDesign;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using System.Drawing;

namespace ELBETO.AsureID.CardDesign.Control
{
  public partial class FieldChooserControl : DevExpress.XtraEditors.XtraUserControl
  {
    /// <summary>
    /// The default list of <see cref="DataFieldType"/>s supported by the <see cref="FieldChooserControl"/>.
    /// </summary>
    internal static List<DataFieldType> ALL_SUPPORTED_DATA_TYPES = new List<DataFieldType>(
           new DataFieldType[] {DataFieldType.Text,  // In that order for default selection
                                DataFieldType.TextLabel,
                                DataFieldType.Numeric,
                                DataFieldType.BarCode,
                                DataFieldType.Date,
                                DataFieldType.TimeStamp,
                                DataFieldType.CredentialID,
                                DataFieldType.Photo,
                                DataFieldType.Signature});

    #region Constructors

    /// <summary>
    /// The Disposed handler detaches from the design control's ObjectModified event, so that event
    /// stops calling into this control once it is disposed.
    /// </summary>
    public FieldChooserControl()
    {
      InitializeComponent();
      this.Disposed += new EventHandler(FieldChooserControl_Disposed);
    }

    #endregion

    #region Protected/Private Properties

    /// <summary>
    /// Refers to the shared static list itself, not a copy, until SupportedDataFieldTypes is
    /// assigned.
    /// </summary>
    private List<DataFieldType> _supportedDataFieldTypes = ALL_SUPPORTED_DATA_TYPES;
    private DataSourceManager _dataSourceManager;
    /// <summary>
    /// Set by the SupportedDataFieldTypes setter when the types include Fingerprint; it turns the
    /// photo link into a fingerprint creator.
    /// </summary>
    private bool _biometricImageMode;

    /// <summary>
    /// On a Solo license, once the design control holds this many data field objects,
    /// CheckSoloLicenseLimit disables the create data field link.
    /// </summary>
    private const int MAX_NUM_SOLO_DATAFIELDS = 8;
    /// <summary>
    /// When false, at most one field may be active; the SelectedFields setter and
    /// SetAddRemoveButtonsEnabled both enforce this.
    /// </summary>
    private bool _allowMultipleSelectedFields = true;

    /// <summary>
    /// Created lazily on the first hover over the disabled link, then reused.
    /// </summary>
    private ToolTip _disabledToolTip;

    #endregion

    #region Internal Properties

    internal bool AllowMultipleSelectedFields
    {
      get { return _allowMultipleSelectedFields; }
      set { _allowMultipleSelectedFields = value; }
    }

    /// <summary>
    /// Stored as the enabled state of the text label link; SupportsFieldType reads it for TextLabel
    /// fields instead of the supported type list, so disabling the link also filters text labels
    /// out of the available list.
    /// </summary>
    internal bool SupportsTextLabels
    {
      set { createTextLabelHyperLink.Enabled = value; }
      get { return createTextLabelHyperLink.Enabled; }
    }

    /// <summary>
    /// Gets or sets a list of <see cref="DataFieldType"/> that is supported by this field chooser.
    /// </summary>
    internal List<DataFieldType> SupportedDataFieldTypes
    {
      get { return _supportedDataFieldTypes; }

      // The photo link is only ever made visible here, never hidden, and its text changes only in
      // biometric mode; for example [Fingerprint] shows the link with the fingerprint caption, and
      // [Text] leaves it unchanged.
      set
      {
        _supportedDataFieldTypes = value;

        _biometricImageMode = _supportedDataFieldTypes.Contains(DataFieldType.Fingerprint);

        if (_supportedDataFieldTypes.Contains(DataFieldType.Photo) || _biometricImageMode)
        {
          createPhotoHyperLink.Visible = true;
          if (_biometricImageMode)
          {
            createPhotoHyperLink.Text = Properties.Resources.CreateNewFingerprintDataField;
          }
        }
      }
    }

    internal DataSourceManager DataSourceManager
    {
      get { return _dataSourceManager; }
      // The old manager is detached before the new one is attached so events are not delivered
      // twice; this setter only appends to the available list, and ResetFiledChooser clears both
      // lists before calling it.
      set
      {
        if (_dataSourceManager != null)
        {
          _dataSourceManager.DesignControl.ObjectModified -= new EventHandler<ObjectModifiedEventArgs>(DesignControl_ObjectModified);
        }

        _dataSourceManager = value;

        if (_dataSourceManager != null)
        {
          _dataSourceManager.DesignControl.ObjectModified += new EventHandler<ObjectModifiedEventArgs>(DesignControl_ObjectModified);
          foreach (ITemplateDataContainer helper in _dataSourceManager.DesignControl.TemplateDataFieldList)
          {
            if (SupportsFieldType(helper))
            {
              AddAvailableField(helper);
            }
          }
          // Evaluated after the list is filled, using the new manager's data field count.
          CheckSoloLicenseLimit();
        }
      }
    }

    /// <summary>
    /// Returns the available items exactly as displayed, unlike SelectedFields, which converts back
    /// to internal names.
    /// </summary>
    internal List<string> Fields
    {
      get
      {
        List<string> tmpList = new List<string>(availableFieldsListBox.ItemCount);
        foreach (string @field in availableFieldsListBox.Items)
        {
          tmpList.Add(@field);
        }
        return tmpList;
      }
    }

    internal List<string> SelectedFields
    {
      get
      {
        List<string> selectedFields = new List<string>(activeFieldsListBox.ItemCount);
        foreach (string @field in activeFieldsListBox.Items)
        {
          selectedFields.Add(DataFieldDisplayNameManager.GetInternalFieldName(@field));
        }

        return selectedFields;
      }

      // Replaces the active list with the display names of the given fields and removes each one
      // from the available list; names missing from the available list are still added. With
      // AllowMultipleSelectedFields false, ["A","B"] keeps only A, because B arrives when the item
      // count is already 1.
      set
      {
        activeFieldsListBox.Items.Clear();
        foreach (string fieldName in value)
        {
          if ((activeFieldsListBox.ItemCount == 0) || AllowMultipleSelectedFields)
          {
            string tmpFieldName = DataFieldDisplayNameManager.GetFieldDisplayName(fieldName);
            activeFieldsListBox.Items.Add(tmpFieldName);
            if (availableFieldsListBox.Items.Contains(tmpFieldName))
            {
              availableFieldsListBox.Items.Remove(tmpFieldName);
            }
          }
        }
        SetAddRemoveButtonsEnabled();
      }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// A compound field counts as supported only if every child text field's type is supported; a
    /// compound with no children returns true.
    /// </summary>
    private bool SupportsFieldType(ITemplateDataContainer templateDataObject)
    {
      if (templateDataObject is TemplateObjectCompoundField)
      {
        foreach (TemplateObjectText templateObjectDataContainer in (templateDataObject as TemplateObjectCompoundField).CompoundFieldList)
        {
          if (!SupportsFieldType(templateObjectDataContainer.FieldType))
          {
            return false;  /// if One of its child Does not supporting the field type.. Return false..
          }
        }
        return true;
      }

      return SupportsFieldType(templateDataObject.FieldType);
    }

    /// <summary>
    /// TextLabel is decided by whether the text label link is enabled, every other type by the
    /// supported list.
    /// </summary>
    private bool SupportsFieldType(DataFieldType fieldType)
    {
      if (fieldType == DataFieldType.TextLabel)
      {
        return this.SupportsTextLabels;
      }

      return this.SupportedDataFieldTypes.Contains(fieldType);
    }

    /// <summary>
    /// Subscribing to FieldNameChanged lets field_FieldNameChanged keep both lists current when
    /// this field is renamed.
    /// </summary>
    private void AddAvailableField(ITemplateDataContainer templateDataContainer)
    {
      availableFieldsListBox.Items.Add(DataFieldDisplayNameManager.GetFieldDisplayName(templateDataContainer.FieldName));
      templateDataContainer.FieldNameChanged += new EventHandler<ObjectChangedEventArgs<string>>(field_FieldNameChanged);
    }

    /// <summary>
    /// Replaces the first exact match at the same index, so the item keeps its position in the
    /// list; when nothing matches the collection is left unchanged.
    /// </summary>
    private void ReplaceFieldNameInItemCollection(DevExpress.XtraEditors.Controls.ListBoxItemCollection itemCollection, string originalFieldName, string newFieldName)
    {
      int index = -1;
      foreach (string itemCollectionText in itemCollection)
      {
        if (itemCollectionText.Equals(originalFieldName))
        {
          index = itemCollection.IndexOf(itemCollectionText);
          break;
        }
      }

      if (index >= 0)
      {
        itemCollection.RemoveAt(index);
        itemCollection.Insert(index, newFieldName);
      }
    }

    /// <summary>
    /// Converts the display name to the internal name, checks that the template knows the field,
    /// then opens the properties dialog for the first named design object with that name, on the
    /// side that object belongs to; otherwise it does nothing.
    /// </summary>
    private void ShowPropertiesForField(string fieldName)
    {
      string strippedFieldName = DataFieldDisplayNameManager.GetInternalFieldName(fieldName);
      if (this.DataSourceManager.DesignControl.TemplateDataFieldList.FindByName(strippedFieldName) != null)
      {
        foreach (AsDesignObjectDrawn designObject in this.DataSourceManager.DesignControl.NamedDesignObjectList)
        {
          if (designObject is INamedObject && (designObject as INamedObject).FieldName.Equals(strippedFieldName))
          {
            this.DataSourceManager.DesignControl.Sides[designObject.Side].ShowObjectPropertiesDialog(designObject, false, new PropertiesInfo(this.SupportedDataFieldTypes));
            return;
          }
        }
      }
    }

    /// <summary>
    /// Called whenever fields may have been created. Because a disabled control raises no mouse
    /// events of its own, the parent group's MouseMove is hooked instead, so a hover over the link
    /// can still show the tooltip.
    /// </summary>
    private void CheckSoloLicenseLimit()
    {
      if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Solo && _dataSourceManager.DesignControl.DesignObjectDataFieldList.Count >= MAX_NUM_SOLO_DATAFIELDS)
      {
        createDataFieldHyperLink.Enabled = false;
        groupControl2.MouseMove += new MouseEventHandler(groupControl2_MouseMove);
      }
      else
      {
        createDataFieldHyperLink.Enabled = true;
        groupControl2.MouseMove -= new MouseEventHandler(groupControl2_MouseMove);
      }
    }

    private void groupControl2_MouseMove(object sender, MouseEventArgs e)
    {
      if (HitTest(createDataFieldHyperLink, e.Location))
      {
        if (_disabledToolTip == null)
        {
          _disabledToolTip = new ToolTip();
        }
        // The tooltip is placed just below the link, in this control's coordinates.
        _disabledToolTip.Show(TemplateResources.FeatureUnavailable, this, new Point(createDataFieldHyperLink.Location.X, createDataFieldHyperLink.Location.Y + createDataFieldHyperLink.Height), Globals.TOOLTIP_POPUP_DURATION);
      }
    }

    /// <summary>
    /// Both the control's Location and the MouseMove point are relative to groupControl2, so the
    /// rectangle test compares like with like.
    /// </summary>
    private bool HitTest(System.Windows.Forms.Control C, Point Pt)
    {
      Rectangle tangle = new Rectangle(C.Location, new System.Drawing.Size(C.Width, C.Height));

      return tangle.Contains(Pt);
    }
    /// <summary>
    /// Example: in single mode with one active field, add is disabled and remove is enabled; with
    /// an empty active list only add is enabled.
    /// </summary>
    private void SetAddRemoveButtonsEnabled()
    {
      addFieldButton.Enabled = AllowMultipleSelectedFields || (activeFieldsListBox.ItemCount == 0);
      removeFieldButton.Enabled = (activeFieldsListBox.ItemCount > 0);
    }

    /// <summary>
    /// Passed to every CreateNonPrintableDataField call; after HideLaserFunctionalities, all later
    /// creations receive false.
    /// </summary>
    private bool _laserFunctionalitiesVisible = true;
    public void HideLaserFunctionalities()
    {
      _laserFunctionalitiesVisible = false;
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Only Added actions matter here. An unsupported new field triggers a warning, shown only
    /// while this control is visible; a supported one is appended to the available list unless its
    /// name is already listed.
    /// </summary>
    private void DesignControl_ObjectModified(object sender, ObjectModifiedEventArgs e)
    {
      ObjectAction objectAction = e.Action;
      if (objectAction == ObjectAction.Added)
      {
        if (e.ModifiedObject.TemplateObject is ITemplateDataContainer)
        {
          ITemplateDataContainer templateDataObject = e.ModifiedObject.TemplateObject as ITemplateDataContainer;

          if (!SupportsFieldType(templateDataObject))
          {
            if (this.Visible)
            {
              // The new added Field is not supported by Multi DataField dialog
              // Show the error message..
              DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.FieldChooserTypeNotSupportedWarning, Properties.Resources.WarningDialogCaption);
            }
          }
          else if (!availableFieldsListBox.Items.Contains(templateDataObject.FieldName))
          {
            AddAvailableField(templateDataObject);
          }
        }
      }
    }

    /// <summary>
    /// Old and new names are both converted to display names, because the lists hold display names.
    /// </summary>
    private void field_FieldNameChanged(object sender, ObjectChangedEventArgs<string> e)
    {
      // Replace the old field name with the new one in both item collections.
      ReplaceFieldNameInItemCollection(availableFieldsListBox.Items, DataFieldDisplayNameManager.GetFieldDisplayName(e.FormerValue), DataFieldDisplayNameManager.GetFieldDisplayName(e.NewValue));
      ReplaceFieldNameInItemCollection(activeFieldsListBox.Items, DataFieldDisplayNameManager.GetFieldDisplayName(e.FormerValue), DataFieldDisplayNameManager.GetFieldDisplayName(e.NewValue));
    }

    /// <summary>
    /// Moves the selected available item to the end of the active list, then refreshes the buttons
    /// so single mode blocks a second add.
    /// </summary>
    private void addFieldButton_Click(object sender, EventArgs e)
    {
      if (availableFieldsListBox.SelectedItem != null)
      {
        activeFieldsListBox.Items.Add(availableFieldsListBox.SelectedItem);
        availableFieldsListBox.Items.RemoveAt(availableFieldsListBox.SelectedIndex);

        SetAddRemoveButtonsEnabled();
      }
    }

    /// <summary>
    /// Mirror of the add handler: the item goes to the end of the available list.
    /// </summary>
    private void removeFieldButton_Click(object sender, EventArgs e)
    {
      if (activeFieldsListBox.SelectedItem != null)
      {
        availableFieldsListBox.Items.Add(activeFieldsListBox.SelectedItem);
        activeFieldsListBox.Items.RemoveAt(activeFieldsListBox.SelectedIndex);

        SetAddRemoveButtonsEnabled();
      }
    }

    private void createTextLabelHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
    {
      DataSourceManager.CreateNonPrintableDataField(typeof(AsDesignObjectStringField), DataFieldType.TextLabel, ToolState.Text, true/*allowSingleClickForObjectCreation*/, true, SupportedDataFieldTypes,_laserFunctionalitiesVisible);
    }

    private void createDataFieldHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
    {
      // An extra single field is to be created. If we only have one DataFieldType supported
      // we can safely pass it in here. If not we stick with general text because we don't know 
      // what the user wants yet.
      DataFieldType dataFieldType = (SupportedDataFieldTypes.Count == 1) ? SupportedDataFieldTypes[0] : DataFieldType.Text;

      // Re-checked right after creation so the Solo limit takes effect as soon as the new field is
      // counted.
      DataSourceManager.CreateNonPrintableDataField(typeof(AsDesignObjectStringField), dataFieldType, ToolState.DataField, true/*allowSingleClickForObjectCreation*/, false, SupportedDataFieldTypes,_laserFunctionalitiesVisible);
      CheckSoloLicenseLimit();
    }

    private void createPhotoHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
    {
      // Set by the SupportedDataFieldTypes setter when Fingerprint is among the supported types.
      if ( _biometricImageMode )
      {
        /// Ask to create Fingerprint field
        DataSourceManager.CreateNonPrintableDataField(typeof(AsDesignObjectImageField), DataFieldType.Fingerprint, ToolState.Fingerprint, true/*allowSingleClickForObjectCreation*/, false, SupportedDataFieldTypes, _laserFunctionalitiesVisible);
      }
      else
      {
        /// Ask to create Portrait Field
        DataSourceManager.CreateNonPrintableDataField(typeof(AsDesignObjectImageField), DataFieldType.Photo, ToolState.Portrait, true/*allowSingleClickForObjectCreation*/, false, SupportedDataFieldTypes, _laserFunctionalitiesVisible);
      }
      CheckSoloLicenseLimit();

    }

    /// <summary>
    /// Double-clicking either list opens the properties dialog for the clicked field through
    /// ShowPropertiesForField.
    /// </summary>
    private void activeFieldsListBox_DoubleClick(object sender, EventArgs e)
    {
      if (activeFieldsListBox.SelectedItem != null)
      {
        ShowPropertiesForField(activeFieldsListBox.SelectedItem as string);
      }
    }

    private void availableFieldsListBox_DoubleClick(object sender, EventArgs e)
    {
      if (availableFieldsListBox.SelectedItem != null)
      {
        ShowPropertiesForField(availableFieldsListBox.SelectedItem as string);
      }
    }

    private void FieldChooserControl_Disposed(object sender, EventArgs e)
    {
      if (_dataSourceManager != null)
      {
        _dataSourceManager.DesignControl.ObjectModified -= new EventHandler<ObjectModifiedEventArgs>(DesignControl_ObjectModified);
      }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Clears both lists, then reassigns the manager, whose setter detaches from the old one,
    /// attaches to the new one and refills the available list.
    /// </summary>
    internal void ResetFiledChooser(DataSourceManager ds)
    {
      activeFieldsListBox.Items.Clear();
      availableFieldsListBox.Items.Clear();
      this.DataSourceManager = ds;
    }

    #endregion
  }
}
