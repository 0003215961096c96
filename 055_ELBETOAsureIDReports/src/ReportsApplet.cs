/*
 * Hosts a report grid in a ribbon applet and keeps the ribbon in step with it. The first time the
 * applet is selected, it builds one button per built-in report, grouped by category. It then
 * restores the saved custom reports as drop-down buttons in a private or public group and reruns
 * the last report run from this applet. After that, button clicks are passed to the grid control.
 * The grid's custom report events flow back here, and the matching ribbon buttons are added,
 * removed or renamed. Custom report buttons are found by their caption, and their menu items carry
 * the report name in their Tag, so both must change together.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Xml;
using System.Xml.Serialization;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.ReportsControl;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Reports.Properties;

namespace ELBETO.AsureID.Reports
{
    public partial class ReportsApplet : RibbonApp.RibbonAppletForm
    {
        /// <summary>
        /// Pairs a custom report's saved name with its report type; the type is used only to look
        /// up the button icon in ReportGridControl.ReportList.
        /// </summary>
        private struct ReportButtonInfo
        {
            public string ReportName;
            public ReportType ReportType;

            public ReportButtonInfo(string reportName, ReportType reportType)
            {
                ReportName = reportName;
                ReportType = reportType;
            }
        }

        /// <summary>
        /// Set once the first selection has built the ribbon, so later selections skip that work.
        /// It also tells AddCustomReportButtonsToRibbon whether to jump to the custom page: not
        /// during startup loading, but yes for a report saved afterwards.
        /// </summary>
        private bool _appletLoaded = false;

        #region Constructors

        public ReportsApplet()
        {
            InitializeComponent();
            // Subscribed in the constructor so that saves, deletes and renames started inside the
            // grid are reflected on the ribbon for the whole life of the applet.
            this.reportGridControl1.CustomReportEvent += new EventHandler<CustomReportEventArgs>(reportGridControl1_CustomReportEvent);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The access level chooses the public or private group in each helper. Actions other than
        /// Save, Delete and Rename are ignored.
        /// </summary>
        private void reportGridControl1_CustomReportEvent(object sender, CustomReportEventArgs e)
        {
            switch(e.CustomReportAction)
            {
                // A single saved report is wrapped in a one-element list so the same adder used
                // for the bulk load can handle it.
                case CustomReportModifier.Save:
                    //Add Button
                    AddCustomReportButtonsToRibbon(new List<ReportButtonInfo>() 
                                                        { new ReportButtonInfo(e.ReportName, e.ReportType) },
                                                        e.ReportAccess);
                    break;
                case CustomReportModifier.Delete:
                    //Delete Button
                    DeleteCustomReportButtonFromRibbon(e.ReportName, e.ReportAccess);
                    break;
                case CustomReportModifier.Rename:
                    //Rename the custom report button
                    RenameCustomReportButtonFromRibbon(e.ReportName, e.RenamedReportName, e.ReportAccess);
                    break;
            }
        }

        /// <summary>
        /// F5 is consumed here and reported as handled by returning true; every other key falls
        /// through to the base applet.
        /// </summary>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    reportGridControl1.RefreshReport();
                    return true;
            }

            return base.AppletKeyUp(e);
        }

        /// <summary>
        /// The one-time setup runs only while _appletLoaded is false, but the template name,
        /// refreshes, title and event subscription run on every selection. The BeforeAppletSelected
        /// handler is added on each selection and removed on each deselection, so the two calls
        /// stay paired.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                // Becomes true only when a template-based last report was rerun, so that rerun's
                // template name is kept instead of being overwritten by the active template below.
                bool reportFormatRetrieveStatus = false;

                if (!_appletLoaded)
                {
                    // Built-in report buttons are created and merged before the custom ones.
                    LoadReports();
                    // An unreadable saved report here is logged, and the remaining custom report
                    // buttons are skipped.
                    try
                    {
                        // Private reports are read for the current user only, and public ones are
                        // read for everyone. Both calls share one try, so a failure on the private
                        // list also prevents the public list from loading.
                        AddCustomReportButtonsToRibbon(ConvertAppDataListReportToReportButtonInfoList(AppData.DA.Report.GetPrivateListByUser(Global.CurrentUserID)), 
                                                        CustomReportAccessLevel.Private);
                        AddCustomReportButtonsToRibbon(ConvertAppDataListReportToReportButtonInfoList(AppData.DA.Report.GetPublicList()),
                                                        CustomReportAccessLevel.Public);
                    }
                    catch (Exception ex)
                    {
                        AsureID.Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }

                    //Display old report if exist
                    try
                    {
                        // Holds the enum name written by reportButton_ItemClick. A name that
                        // Enum.Parse cannot match throws and is logged by the catch below.
                        string lastReportAccessed = AppData.DA.Config.GetStringValue("LastReportAccessed");
                        if (!string.IsNullOrEmpty(lastReportAccessed))
                        {
                            ReportType reportFormat = (ReportType) Enum.Parse(typeof(ReportType), lastReportAccessed);

                            // A template report is rerun only if its saved template still exists;
                            // otherwise no report is run at startup.
                            if (AsureID.ReportsControl.ReportGridControl.ReportList[reportFormat].ReportRequiresTemplateName)
                            {
                                string templateName = AppData.DA.Config.GetStringValue("LastReportAccessedTemplateInput"); ;
                                if (AppData.DA.Template.FindByName(templateName))
                                {
                                   reportGridControl1.RunReport(reportFormat,templateName);
                                    reportFormatRetrieveStatus = true;
                                }
                            }
                            else
                            {
                                reportGridControl1.RunReport(reportFormat);
                            }
                            
                        }
                    }
                    catch(Exception ex)
                    {
                        AsureID.Common.Logging.Instance.LogException(this, TraceEventType.Error, ex);
                    }

                    // Set after both try blocks, so a failed restore is not retried on later
                    // selections.
                    _appletLoaded = true;
                }

                //If false, that means the user might not have run a report before or the report using template name are removed from DB.
                if (!reportFormatRetrieveStatus)
                {
                    // The as cast yields null when the global is missing or not a string.
                    reportGridControl1.UserSelectedTemplateName = AppletParentForm.Globals["ActiveTemplate"] as String;
                }

                this.AppletParentForm.Ribbon.Refresh();
                this.AppletParentForm.StatusBar.Refresh();

                this.AppletParentForm.Text = Global.CreateAsureIDTitleBarCaption(String.Empty, Resources.AppletName);
                AppletParentForm.BeforeAppletSelected += new ELBETO.RibbonApp.SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
            else
            {
                AppletParentForm.BeforeAppletSelected -= new ELBETO.RibbonApp.SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
        }

        /// <summary>
        /// For each report, builds a drop-down button captioned with the report name and a popup
        /// with Run, Delete and Rename items tagged with that name. For example, a report "Badges"
        /// gets a button captioned "Badges" and three items whose Tag is "Badges". The delete and
        /// rename helpers later find the button by that caption.
        /// </summary>
        private void AddCustomReportButtonsToRibbon(List<ReportButtonInfo> reportList, CustomReportAccessLevel customReportType)
        {
            RibbonPageGroup reportGroup = customReportType == CustomReportAccessLevel.Public ? customPublicReportsGroup : customPrivateReportsGroup;

            foreach(var report in reportList  )
            {
                // A separate popup per report is needed because each menu's items carry that
                // report's own name.
                PopupMenu dropDownMenu = new PopupMenu(this.Ribbon.Manager);

                //Add Run Report button
                BarButtonItem dropDownItemRunReport = new BarButtonItem(this.Ribbon.Manager, Resources.RunCustomReport);
                dropDownItemRunReport.Tag = report.ReportName;
                dropDownItemRunReport.Glyph = Resources.Report_forms;
                dropDownItemRunReport.ItemClick += new ItemClickEventHandler(runReportButton_ItemClick);
                dropDownMenu.AddItem(dropDownItemRunReport);

                //Add Delete button
                BarButtonItem dropDownItemDeleteReport = new BarButtonItem(this.Ribbon.Manager, Resources.DeleteCustomReport);
                dropDownItemDeleteReport.Tag = report.ReportName;
                dropDownItemDeleteReport.Glyph = Resources.DeleteReport;
                dropDownItemDeleteReport.ItemClick += new ItemClickEventHandler(deleteReportButton_ItemClick);
                dropDownMenu.AddItem(dropDownItemDeleteReport);

                //Add Rename button
                BarButtonItem dropDownItemRenameReport = new BarButtonItem(this.Ribbon.Manager, Resources.RenameCustomReport);
                dropDownItemRenameReport.Tag = report.ReportName;
                dropDownItemRenameReport.Glyph = Resources.RenameReport;
                dropDownItemRenameReport.ItemClick += new ItemClickEventHandler(renameReportButton_ItemClick);
                dropDownMenu.AddItem(dropDownItemRenameReport);

                BarButtonItem customReportButton = Ribbon.Items.CreateButton(report.ReportName);
                customReportButton.ButtonStyle = BarButtonStyle.DropDown;
                customReportButton.DropDownControl = dropDownMenu;
                customReportButton.ItemClick += new ItemClickEventHandler(customReportButton_ItemClick);
                // The icon comes from the built-in report of the same type, so custom buttons look
                // like the report they were based on.
                Image icon = ReportGridControl.ReportList[report.ReportType].Icon32x32Image;
                customReportButton.Glyph= icon;
                customReportButton.LargeGlyph = icon;

                //add button to public/private group
                reportGroup.ItemLinks.Add(customReportButton);
            }

            // This tests the group's total links, not the new list, so an empty list leaves a
            // group that is still empty hidden. The placeholder group then stays as the designer
            // set it.
            if (reportGroup.ItemLinks.Count > 0)
            {
                customNoReportsDefinedGroup.Visible = false;
                reportGroup.Visible = true;
                // Unmerging and merging again makes the parent ribbon show the links just added to
                // this applet's ribbon.
                this.AppletParentForm.Ribbon.UnMergeRibbon();
                this.AppletParentForm.Ribbon.MergeRibbon(this.Ribbon);

                if (_appletLoaded)
                {
                    this.AppletParentForm.Ribbon.SelectedPage = customPage;
                    this.AppletParentForm.Ribbon.Refresh();
                }
            }
        }

        /// <summary>
        /// The Tag holds the report name set when the button was built, or the new name after a
        /// rename.
        /// </summary>
        private void runReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.reportGridControl1.LoadCustomReport(e.Item.Tag as string);
        }

        private void renameReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.reportGridControl1.RenameCustomReport(e.Item.Tag as string);
        }

        /// <summary>
        /// Removes the first link in the chosen group whose caption matches, then re-merges and
        /// shows the custom page. If no caption matches, nothing changes and no re-merge happens.
        /// </summary>
        private void DeleteCustomReportButtonFromRibbon(string reportName, CustomReportAccessLevel customReportType)
        {
            //get corrext page
            RibbonPageGroup reportGroup = customReportType == CustomReportAccessLevel.Public ? customPublicReportsGroup : customPrivateReportsGroup;
            for (int i = 0; i < reportGroup.ItemLinks.Count; i++)
            {
                if (reportGroup.ItemLinks[i].Item.Caption == reportName)
                {
                    reportGroup.ItemLinks.RemoveAt(i);
                
                    if (reportGroup.ItemLinks.Count == 0)
                    {
                        reportGroup.Visible = false;

                        // This check runs after the current group is hidden. Deleting the last
                        // private report while public ones remain therefore keeps the placeholder
                        // hidden.
                        if (!customPrivateReportsGroup.Visible && !customPublicReportsGroup.Visible)
                        {
                            customNoReportsDefinedGroup.Visible = true;
                        }
                    }

                    this.AppletParentForm.Ribbon.UnMergeRibbon();
                    this.AppletParentForm.Ribbon.MergeRibbon(this.Ribbon);
                    this.AppletParentForm.Ribbon.SelectedPage = customPage;
                    this.AppletParentForm.Ribbon.Refresh();
                    break;
                }
            }
        }

        /// <summary>
        /// Changes the button caption and the Tag of every item in its popup, so later Run, Delete
        /// and Rename clicks send the new name. The casts expect a button built by
        /// AddCustomReportButtonsToRibbon, whose DropDownControl is a PopupMenu.
        /// </summary>
        private void RenameCustomReportButtonFromRibbon(string oldReportName, string newReportName, CustomReportAccessLevel customReportType)
        {
            //get corrext page
            RibbonPageGroup reportGroup = customReportType == CustomReportAccessLevel.Public ? customPublicReportsGroup : customPrivateReportsGroup;
            for (int i = 0; i < reportGroup.ItemLinks.Count; i++)
            {
                BarItemLink currentItem = reportGroup.ItemLinks[i];

                if (currentItem.Item.Caption == oldReportName)
                {
                    currentItem.Item.Caption = newReportName;

                    //rename item tag
                    foreach (BarItemLink link in ((currentItem.Item as BarButtonItem).DropDownControl as PopupMenu).ItemLinks)
                    {
                        link.Item.Tag = newReportName;
                    }

                    // The set of links is unchanged, so a refresh is enough and no re-merge is
                    // done.
                    this.AppletParentForm.Ribbon.Refresh();
                    break;
                }
            }
        }

        private void deleteReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.reportGridControl1.DeleteCustomReport(e.Item.Tag as string);
        }

        /// <summary>
        /// The main button sends its Caption, not a Tag; rename keeps that caption current.
        /// </summary>
        private void customReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.reportGridControl1.LoadCustomReport(e.Item.Caption);
        }

        private void AppletParentForm_BeforeAppletSelected(object sender, RibbonApp.SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // if we are the new applet, there is no need to check to see if 
            // we have any changes to be saved. We are just selecting ourselves.
            if (e.Applet == this)
                return;

            var currentApplet = AppletParentForm.CurrentApplet;

        }

        /// <summary>
        /// Enables or disables print and export as a pair.
        /// </summary>
        private void UpdateRibbonButtonState(bool enable)
        {
            printButton.Enabled = enable;
            barButtonReportExport.Enabled = enable;
        }

        /// <summary>
        /// Each stored report keeps its settings as an XML string. The string is encoded as UTF-8
        /// and deserialized into ReportInfo only to read its ReportType, while the name comes from
        /// the record itself. A malformed entry throws out of this method, so its caller's catch
        /// ends the whole load.
        /// </summary>
        private List<ReportButtonInfo> ConvertAppDataListReportToReportButtonInfoList(List<AppData.Report> appDataReportList)
        {
            List<ReportButtonInfo> reportList = new List<ReportButtonInfo>(appDataReportList.Count);
            foreach (AppData.Report report in appDataReportList)
            {
                using (MemoryStream memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(report.ReportInfo)))
                using (XmlReader reader = XmlReader.Create(memoryStream))
                {
                    XmlSerializer deSerializer = new XmlSerializer(typeof(AsureID.ReportsControl.ReportInfo));
                    AsureID.ReportsControl.ReportInfo reportInfo = (AsureID.ReportsControl.ReportInfo)deSerializer.Deserialize(reader);
                    reportList.Add(new ReportButtonInfo(report.Name, reportInfo.ReportType));
                }
            }
            return reportList;
        }

        /// <summary>
        /// Groups every report in ReportGridControl.ReportList by category in a SortedList, so
        /// groups are filled in the sort order of the ReportCategory enum. Then one button is
        /// created per report, and the ribbon is merged into the parent.
        /// </summary>
        private void LoadReports()
        {
            //get reports
            SortedList<ReportCategory, List<IGridReport>> reportCategories = new SortedList<ReportCategory, List<IGridReport>>(3);

            foreach (var report in ReportGridControl.ReportList.Values)
            {
                
                if (!reportCategories.ContainsKey(report.Category))
                {
                    reportCategories.Add(report.Category, new List<IGridReport>());
                }

                reportCategories[report.Category].Add(report);
            }

            //create ribbon buttons from report categories
            foreach (KeyValuePair<ReportCategory, List<IGridReport>> category in reportCategories)
            {
                int length = category.Value.Count;
                for (int i = 0; i < length; i++)
                {
                    IGridReport report = category.Value[i];

                    BarButtonItem reportButton = Ribbon.Items.CreateButton(report.GetReportUiName(null));

                    // We want to make sure that the app buttons always align to the left hand side of the 
                    // page -- even if there are non-app buttons that are bigger than four per row.  To 
                    // accomplish this, we will force incomplete rows to be at the top of the group instead of 
                    // at the bottom.  The only exception is when there are 5 buttons in the group -- then we 
                    // just leave them at the bottom of the group.
                    // The first four buttons in each group should be DropDown buttons with Large Glyphs.  
                    // All remaining buttons should be the same height as the large glyphs with Normal Glyphs
                    if ((i % 4 == 0) ||
                        (((i % 4) == 1) && (i == (length - 1)))) {
                        // Trace for 6 buttons: i=0 and i=4 are multiples of 4 and get large
                        // glyphs, and i=5 gets one too because 5%4 is 1 and it is the last button.
                        // For 5 buttons, only i=0 and i=4 are large.
                        reportButton.LargeGlyph = report.Icon32x32Image;
                    }
                    else {
                        reportButton.RibbonStyle = RibbonItemStyles.SmallWithText;
                    }
                    reportButton.Glyph = report.Icon32x32Image;

                    // The ReportType is stored in the Tag so reportButton_ItemClick can cast it
                    // back.
                    reportButton.Tag = report.ReportType;
                    reportButton.ItemClick += new ItemClickEventHandler(reportButton_ItemClick);

                    // A report whose category is not one of these three still gets a button, but
                    // it is linked to no group.
                    switch(category.Key)
                    {
                        case ReportCategory.UserReports:
                            ribbonGroupUserReports.ItemLinks.Add(reportButton);
                            break;
                        case ReportCategory.DataEntry:
                            ribbonGroupDataEntry.ItemLinks.Add(reportButton);
                            break;
                        case ReportCategory.Template:
                            ribbonGroupTemplate.ItemLinks.Add(reportButton);
                            break;
                    }
                }
            }

            // The buttons were added to this applet's ribbon, so it is merged again for the parent
            // to show them.
            AppletParentForm.Ribbon.UnMergeRibbon();
            AppletParentForm.Ribbon.MergeRibbon(this.Ribbon);
        }

        private void barButtonRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.RefreshReport();
        }

        private void barButtonPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.Print();
        }

        private void barButtonExportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.ExportReport(ReportExportType.Excel);
        }

        private void barButtonExportPDF_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.ExportReport(ReportExportType.Pdf);
        }

        private void barButtonExportRTF_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.ExportReport(ReportExportType.Rtf);
        }

        private void printPreviewButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.PrintPreview();
        }

        private void saveCustomReportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            reportGridControl1.SaveCustomReport();
        }

        /// <summary>
        /// Runs a built-in report and records it for the next first selection. The type is stored
        /// in config and read back there with Enum.Parse.
        /// </summary>
        private void reportButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            ReportType reportFormat = (ReportType)e.Item.Tag;
            reportGridControl1.RunReport(reportFormat);
           
            //save this as last run report
            AppData.DA.Config.Update("LastReportAccessed", reportFormat);

            //save the template name if the report is a template report type
            if(AsureID.ReportsControl.ReportGridControl.ReportList[reportFormat].ReportRequiresTemplateName)
            {
                // Read after RunReport, so the template the grid used for this run is the one
                // saved and later checked with Template.FindByName.
                AppData.DA.Config.Update("LastReportAccessedTemplateInput", reportGridControl1.UserSelectedTemplateName);
            }
        }
        #endregion
    }
}
