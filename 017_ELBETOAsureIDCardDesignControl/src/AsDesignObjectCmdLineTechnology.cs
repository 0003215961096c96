/*
 * Wraps a command-line technology template object so the card designer can list, add and edit its
 * applications and parameters. Most chip queries pass straight through TechObject to the template.
 * Adding runs ShowPropertiesDialog with addingObject true: a wizard adds an application and stores
 * its ID in m_addedAppID, may create a data field linked to the new parameter, and then opens the
 * CommandLineEncodingControl dialog. AddApplicationToChip reads m_addedAppID only after that
 * sequence succeeds, so the two calls must stay in that order. After a change,
 * UpdateTechnologyTree passes this object back to the technology tree supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Core;

namespace ELBETO.AsureID.CardDesign.Control {
  public class AsDesignObjectCmdLineTechnology : ICloneable, IDisposable, IDesignObjectTechnology {
    private TemplateCommandLineTechnology m_templateCmdLineObject = null;

    private ITechnologyTree m_techTree;

    /// <summary>
    /// Set only in the wizard branch of ShowPropertiesDialog and read by AddApplicationToChip. It
    /// stays null until an add has gone through the wizard without being cancelled.
    /// </summary>
    private uint? m_addedAppID;

    #region Properties

    public TemplateCommandLineTechnology TemplateCmdLineObject {
      get { return m_templateCmdLineObject; }
      internal set { m_templateCmdLineObject = value; }
    }
    public string DriverName {
      get {
        return TemplateCmdLineObject.DriverName;
      }
    }

    #region ChipWorkOrder Properties

    /// <summary>
    /// Access to the technology tree for updating applications etc.
    /// </summary>
    private ITechnologyTree TechTree {
      get { return m_techTree; }
      set { m_techTree = value; }
    }

    #endregion ChipWorkOrder Properties

    public ITemplateTechnology TechObject {
      // Every pass-through query below goes through this cast of the template object to
      // ITemplateTechnology.
      get { return (ITemplateTechnology)(TemplateCmdLineObject); }
    }

    /// <summary>
    /// Gets the localized name of the ChipWorkOrder this object represents.
    /// </summary>
    /// <value>The name of the localized.</value>
    public string LocalizedName {
      get { return TechObject.Name; }
    }

    #endregion Properties

    #region ChipWorkOrder operations

    /// <summary>
    /// Gets the chip device info.  
    /// </summary>
    /// <returns></returns>
    public TechnologyDeviceInfo GetDeviceInfo() {
      return TechObject.GetDeviceInfo();
    }

    public List<TechnologyApplicationInfo> GetAvailableApplications() {
      return TechObject.GetAvailableApplications();
    }

    public TechnologyApplicationInfo GetActiveApplicationInfo(uint appID) {
      return TechObject.GetActiveApplicationInfo(appID);
    }

    public List<TechnologyApplicationInfo> GetActiveApplicationInfoObjects() {
      return TechObject.GetActiveApplicationInfoObjects();
    }

    public List<TechnologyFieldInfo> GetApplicationFieldInfoObjects(uint appID) {
      return TechObject.GetApplicationFieldInfoObjects(appID);
    }

    public void RemoveActiveApplication(uint appID) {
      TechObject.RemoveActiveApplication(appID);
    }

    public void ChangeApplicationFieldAccess(DataSourceManager DataSourceManager, FieldTagInfo fieldInfo, FieldAccess fieldAccess) {
    }

    /// <summary>
    /// Returns the same write-access text for every application and field, whatever IDs are passed.
    /// </summary>
    public string GetFieldAccessDescription(uint appID, uint fieldID) {
      return Resources.Write;
    }
    #endregion ChipWorkOrder operations 

    internal void RemoveApplicationField(uint appID, uint paramID) {
      // An unknown application ID gives null here, and the method then does nothing.
      CommandLineEncodingApplication app = TemplateCmdLineObject.GetApplication(appID);
      if (app != null) {
        app.RemoveParameter(paramID);
      }
    }

    internal void CreateDataFieldForAppField(DataSourceManager dataSourceManager, CommandLineParameterDataFieldLinked paramDataField) {
      const ToolState toolState = ToolState.DataField;
      Type type = typeof(AsDesignObjectStringField);
      // Creates a non-printable string data field of the parameter's field type. If this returns
      // null, no name is assigned and the tree is not refreshed.
      AsDesignObjectDrawn desObject = dataSourceManager.CreateNonPrintableDataField(type, paramDataField.FieldType, toolState, false, true, null, false);

      if (desObject != null) {
        ITemplateDataContainer template = desObject.TemplateObject as ITemplateDataContainer;
        // Chained assignment: spaces become underscores before the name is made unique, so "Card
        // Number" becomes "Card_Number" or a unique variant of it. The same result is stored in
        // both the template field and the parameter's link, which keeps the two tied.
        paramDataField.LinkedDataFieldName =
          template.FieldName = dataSourceManager.CreateUniqueFieldName(paramDataField.Name.Replace(' ', '_'));

        // Queues a DataFieldAddedAction so the data-field handler learns of the new field.
        dataSourceManager.DesignControl.DataFieldActionHandler.EnqueueAction(
          new DataFieldAddedAction(template.Field.InternalDataField));

        UpdateTechnologyTree();
      }
    }

    /// <summary>
    /// Refreshes the technology node with the latest information.
    /// </summary>
    internal void UpdateTechnologyTree() {
      TechTree.UpdateChipApplications(this);
    }

    #region Application operations

    public void LinkApplicationField(DataSourceManager dataSourceManager, uint appID, uint appFieldID, string dataFieldName) {
      // The chooser is preselected with at most the current linked name. A null or empty name
      // gives an empty preselection.
      List<string> selectedDataFieldNames = new List<string>(1);
      if (dataFieldName != null && dataFieldName.Length > 0) {
        selectedDataFieldNames.Add(dataFieldName);
      }

      CommandLineParameter paramField = TemplateCmdLineObject.GetApplication(appID).GetParameter(appFieldID);
      // Only data-field-linked parameters open the chooser. For any other parameter type this
      // method does nothing.
      if (paramField is CommandLineParameterDataFieldLinked) {
        // Only these four data-field types are offered for linking.
        List<DataFieldType> dataFieldTypes = new List<DataFieldType>(
            new DataFieldType[]{DataFieldType.Ascii8Bits, DataFieldType.Ascii8BitsPrintable,
            DataFieldType.Numeric32Bits, DataFieldType.Numeric64Bits});

        TechnologyDataFieldChooser tdfc = new TechnologyDataFieldChooser(dataSourceManager, selectedDataFieldNames, dataFieldTypes);

        // Text labels are allowed only when the parameter is also a
        // CommandLineParameterStaticText.
        tdfc.SupportsTextLabels = paramField is CommandLineParameterStaticText;

        using (PropertiesDialog pd = new PropertiesDialog(tdfc)) {
          if (pd.ShowDialog() == DialogResult.OK) {
            // If the user clears every selection, the link becomes an empty string rather than
            // null. The card is marked modified only on OK.
            dataFieldName = tdfc.ActiveDataFieldNames.Count > 0 ? tdfc.ActiveDataFieldNames[0] : StringUtility.StringEmpty;
            (paramField as CommandLineParameterDataFieldLinked).LinkedDataFieldName = dataFieldName;
            dataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
          }
        }
      }
    }

    #endregion Application operations

    #region ShowProperties functions

    public bool ShowProperties(DataSourceManager dataSourceManager, bool addingObject) {
      return ShowPropertiesDialog(dataSourceManager, addingObject, null);
    }

    public bool ShowApplicationProperties(DataSourceManager dataSourceManager, uint appID) {
      return ShowPropertiesDialog(dataSourceManager, false, appID);
    }

    public bool ShowFieldProperties(DataSourceManager dataSourceManager, uint appID, uint fieldID) {
      // Opens the dialog on the field's application. fieldID does not narrow the selection any
      // further.
      return ShowPropertiesDialog(dataSourceManager, false, appID);
    }

    private bool ShowPropertiesDialog(DataSourceManager dataSourceManager, bool addingObject, uint? selectedAppID) {
      if (addingObject) {
        using (CommandLineApplicationWizard clAppWizard = new CommandLineApplicationWizard(TemplateCmdLineObject)) {
          // Cancelling the wizard returns false before the properties dialog opens, and
          // m_addedAppID keeps its earlier value.
          if (clAppWizard.ShowDialog() == DialogResult.Cancel) {
            return false;
          }
          selectedAppID = clAppWizard.AddedApplication.ID;
          m_addedAppID = selectedAppID;

          // If a linked data field was selected above, open the associated data field to view the data
          if (clAppWizard.AddedParameter != null 
            && clAppWizard.AddedParameter is CommandLineParameterDataFieldLinked) {
            // Only a data-field-linked parameter gets a new data field. Other added parameters
            // skip this step.
            CreateDataFieldForAppField(dataSourceManager, clAppWizard.AddedParameter as CommandLineParameterDataFieldLinked);
          }
        }
      }

      // If we there is no selected app, provide one that can be modified so the dialog opens with data.
      if (selectedAppID.HasValue == false) {
        // With no application chosen, the first active application is preselected. If there are
        // none, the control receives null and opens with no application.
        List<TechnologyApplicationInfo> availApps = GetActiveApplicationInfoObjects();
        if (availApps != null && availApps.Count > 0) {
          selectedAppID = availApps[0].ID;
        }
      }

      using (PropertiesDialog pd = new PropertiesDialog((ICancelablePropertiesControl)
        new CommandLineEncodingControl(
            dataSourceManager, 
            this,
            selectedAppID))) {

        // Only OK refreshes the technology tree and reports success to the caller.
        if (pd.ShowDialog() == DialogResult.OK) {
          // When the application template object is updated, refresh the available info.
          UpdateTechnologyTree();
          return true;
        }

        return false;
      }
    }

    #endregion ShowProperties functions

    public AsDesignObjectCmdLineTechnology(TemplateCommandLineTechnology templateObject, ITechnologyTree techTree) {
      TemplateCmdLineObject = templateObject;
      TechTree = techTree;
      // A null template is replaced by an empty one, so members can use TemplateCmdLineObject
      // without null checks until Dispose clears it.
      if (TemplateCmdLineObject == null) {
        TemplateCmdLineObject = new TemplateCommandLineTechnology();
      }
    }

    #region IDesignObjectTechnology

    /// <summary>
    /// Add a command line application to the command line technology object.
    /// </summary>
    /// <returns></returns>
    public TechnologyApplicationInfo AddApplicationToChip(DataSourceManager dataSourceManager) {
      CommandLineEncodingApplication newApp = new CommandLineEncodingApplication();
      if (ShowPropertiesDialog(dataSourceManager, true, null)) {
        UpdateTechnologyTree();
        // Safe to read .Value here only because a true result from ShowPropertiesDialog with
        // addingObject true means the wizard completed and set m_addedAppID. The instance created
        // above is replaced by the template's stored application.
        newApp = TemplateCmdLineObject.GetApplication(m_addedAppID.Value);
        return new TechnologyApplicationInfo(newApp);
      }
      else {
        return null;
      }
    }

    #endregion IDesignObjectTechnology

    #region ICloneable

    public object Clone() {
      // The template is copied through its own Clone, but the same TechTree reference is shared
      // and m_addedAppID is not carried over.
      return new AsDesignObjectCmdLineTechnology((TemplateCommandLineTechnology)TemplateCmdLineObject.Clone(), TechTree);
    }

    #endregion ICloneable

    #region IDisposable

    public void Dispose() {
      if (m_templateCmdLineObject != null) {
        ICard noCard = null;
        // Disposes the template with no card and a false flag. Clearing the field afterwards makes
        // a repeated Dispose do nothing.
        m_templateCmdLineObject.Dispose(noCard, false);
        m_templateCmdLineObject = null;
      }
    }

    #endregion IDisposable
  }
}
