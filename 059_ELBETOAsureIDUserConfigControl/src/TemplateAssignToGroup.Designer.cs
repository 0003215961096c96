namespace ELBETO.AsureID.UserConfig.Control
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	public class TemplateAssignToGroup : DevExpress.XtraEditors.XtraForm
	{
		#region Fields
		private DataTable m_groupTable;
		private DataTable m_templateTable;
		private DataTable m_WorkOrderTable;

		private DataRow selectedRow;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.ListBoxControl lstAvailableTemplate;
		private DevExpress.XtraEditors.ListBoxControl lstAssignTemplateToGroup;
		private DevExpress.XtraEditors.ComboBoxEdit cmbGroup;
		private DevExpress.XtraEditors.LabelControl lstGroups;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.SimpleButton btnAssigned;
		private DevExpress.XtraEditors.SimpleButton btnUnAssigned;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.ComboBoxEdit cmbFilterBy;
		private DevExpress.XtraEditors.SimpleButton btnAssignedAll;
		private DevExpress.XtraEditors.SimpleButton btnUnAssignedAll;
		#endregion

        #region propety

        private DataTable GroupDataTable
		{
			get { return m_groupTable; }
			set { m_groupTable = value; }
		}

		private DataTable TemplateDataTable
		{
			get { return m_templateTable; }
			set { m_templateTable = value; }
		}

		private DataTable WorkOrderTable
		{
			get { return m_WorkOrderTable; }
			set { m_WorkOrderTable = value; }
		}

		public bool DoWeHaveGroup
		{
			get
			{
				if (cmbGroup.Properties.Items.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Contructor
		/// </summary>
		public TemplateAssignToGroup()
		{
			InitializeComponent();
			LoadGroupsToListBox();
			LoadGroup();
            cmbFilterBy.Properties.Items.Add("All");
            cmbFilterBy.Properties.Items.Add("Asure ID Card Template");
            cmbFilterBy.Properties.Items.Add("IClass SE Work Order");
            cmbFilterBy.SelectedIndex = 0;
		}

		/// <summary>
		/// Load all the Groups from the Group table and set them to 
		/// the ComboBox
		/// </summary>
		private void LoadGroupsToListBox()
		{
			//all group are stored in the group table
			AppData.DA.Database.Open();
			this.GroupDataTable = AppData.DA.Group.GetDataTable();
			this.GroupDataTable.Constraints.Add("PK", this.GroupDataTable.Columns["User ID"], true);
		}

		/// <summary>
		/// Load Only Group Name to combo Box
		/// </summary>
		private void LoadGroup()
		{
			cmbGroup.Properties.Items.Clear();
			if (this.GroupDataTable.Rows.Count > 0)
			{
				foreach (DataRow dr in this.GroupDataTable.Rows)
				{
					cmbGroup.Properties.Items.Add(dr["User ID"].ToString());
				}
				cmbGroup.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Event fired when ever the group is selected to display the templates
		/// assigned to group
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
               if (cmbFilterBy.SelectedIndex == 0)
                {
                        LoadAll();
                }
               else if (cmbFilterBy.SelectedIndex == 1)
                {
                    RefreshTemplate();
                     
                }
                else if (cmbFilterBy.SelectedIndex == 2)
                {
                     
                     WorkOrderRefresh(); 
                }

		}

		/// <summary>
		/// Event fired when ever Assign template is selected
		/// it add template id to the data table
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAssigned_Click(object sender, EventArgs e)
		{
			if (lstAvailableTemplate.SelectedValue != null)
			{
				string assignedTemplateID = lstAvailableTemplate.SelectedValue.ToString();

				int rowIndex = FindRowIndex();
                if (cmbFilterBy.SelectedIndex ==0)
                {


                    if ((cmbGroup.SelectedIndex != -1) && (rowIndex != -1))
                    {
                        if (assignedTemplateID.Equals("00"))
                        {
                            for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                            {
                                string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                                if (!(s7.Equals("00")))
                                {


                                    if (s7.Contains("T"))
                                    {

                                        string templateIdToAdd = s7.Trim(new char[] { 'T' }).ToString();

                                        string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                                        if (string.IsNullOrEmpty(strGTemplateID))
                                        {
                                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                                        }
                                        else
                                        {
                                            string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                                        }
                                        //Do Updation of group records
                                        AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                    }
                                    else
                                    {
                                        string s8 = s7.Trim(new char[] { 'W'}).ToString();  
                                        string strWorkOrderID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();
                                        if (string.IsNullOrEmpty(strWorkOrderID))
                                        {
                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = s8;
                                        }
                                        else
                                        {
                                            string myval = string.Format("{0},{1}", strWorkOrderID, s8);
                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = myval;
                                        }

                                        //Do Updation of group records
                                        AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                    }
                                }
                            }

                        }
                        else
                        {

                            if (assignedTemplateID.Contains("T"))
                            {
                                string templateIdToAdd = assignedTemplateID.Trim(new char[] { 'T'}).ToString();
                                string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                                if (string.IsNullOrEmpty(strGTemplateID))
                                {
                                    this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                                }
                                else
                                {
                                    string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                    this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                                }
                                //Do Updation of group records
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                            }
                            else
                            {
                                if ((assignedTemplateID.Contains("W")) && (assignedTemplateID != "W0"))
                                {
                                    string templateIdToAdd = assignedTemplateID.Trim(new char[] { 'W'}).ToString();
                                    string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();

                                    if (string.IsNullOrEmpty(strGTemplateID))
                                    {
                                        this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = templateIdToAdd;
                                    }
                                    else
                                    {
                                        string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                        this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = str;
                                    }
                                    //Do Updation of group records
                                    AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                }

                            }
                        }

                        this.LoadAll();

                    } // end of if index is not -1
                }
                
                else if (cmbFilterBy.SelectedIndex == 1)
                {
                    if ((cmbGroup.SelectedIndex != -1) && (rowIndex != -1))
                    {
                        if (assignedTemplateID.Equals("00"))
                        {
                            for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                            {
                                string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                                if (!(s7.Equals("00")))
                                {


                                    if (s7.Contains("T"))
                                    {

                                        string templateIdToAdd = s7.Trim(new char[] { 'T' }).ToString();

                                        string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                                        if (string.IsNullOrEmpty(strGTemplateID))
                                        {
                                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                                        }
                                        else
                                        {
                                            string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                                        }

                                        //Do Updation of group records
                                        AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                    }
                                }

                            }
                        }
                        else
                        {
                            string templateIdToAdd = assignedTemplateID.Trim(new char[] { 'T'}).ToString();
                            string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                            if (string.IsNullOrEmpty(strGTemplateID))
                            {
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                            }
                            else
                            {
                                string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                            }
                            //Do Updation of group records
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }
                        RefreshTemplate();
                    }

                }
                else if (cmbFilterBy.SelectedIndex == 2)
                {
                    if ((cmbGroup.SelectedIndex != -1) && (rowIndex != -1))
                    {
                        if (assignedTemplateID.Equals("00"))
                        {
                            for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                            {
                                string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                                if (!(s7.Equals("00")))
                                {
                                    if (s7.Contains("W"))
                                    {


                                        string s8 = s7.Trim(new char[] { 'W' }).ToString();


                                       
                                        string strWorkOrderID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();
                                        if (string.IsNullOrEmpty(strWorkOrderID))
                                        {
                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = s8;
                                        }
                                        else
                                        {
                                            string myval = string.Format("{0},{1}", strWorkOrderID, s8);
                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = myval;
                                        }

                                        //Do Updation of group records
                                        AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                    }
                                }
                            }

                        }
                        else
                        {

                                string templateIdToAdd = assignedTemplateID.Trim(new char[] { 'W' }).ToString();
                                string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();

                                if (string.IsNullOrEmpty(strGTemplateID))
                                {
                                    this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = templateIdToAdd;
                                }
                                else
                                {
                                    string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                    this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = str;
                                }
                                //Do Updation of group records
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);

                        }

                        this.WorkOrderRefresh(); 
                    } 
                }
			}
		}

		/// <summary>
		/// return a row index from the group Data table
		/// this is used to get the assigned and available templates.
		/// </summary>
		/// <returns></returns>
		private int FindRowIndex()
		{
			int index = -1;
			foreach (DataRow dr in this.GroupDataTable.Rows)
			{
				if (dr["User ID"].ToString() == cmbGroup.SelectedItem.ToString())
				{
					index = this.GroupDataTable.Rows.IndexOf(dr);
					return index;
				}
			}
			return index;
		}

		/// <summary>
		/// This event is fire when Unassigned button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUnAssigned_Click(object sender, EventArgs e)
		{
			if (lstAssignTemplateToGroup.SelectedValue != null)
			{
				string assignedTemplateID = lstAssignTemplateToGroup.SelectedValue.ToString();
				int rowIndex = FindRowIndex();

                if (cmbFilterBy.SelectedIndex == 0)
                {
                        if ((cmbGroup.SelectedIndex != -1) && (rowIndex != -1))
                        {
                            if (assignedTemplateID.Equals("00"))
                            {
                                for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                                {
                                    string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                                    if (!s3.Equals("00"))
                                    {
                                        if (s3.Contains("T"))
                                        {
                                            string strToRemove = s3.Trim(new char[] { 'T'}).ToString();
                                            ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                                            arrLst.Remove(strToRemove);

                                            string updatedStr = String.Join(",", arrLst.ToArray());

                                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                                            //Do Updation
                                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                        }
                                        else 
                                        {

                                            string s4 = s3.Trim(new char[] { 'W' }).ToString();
                                            ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                            arrLst.Remove(s4);
                                            string s5 = string.Join(",", arrLst.ToArray());
                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = s5;

                                            //Do Updation
                                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);

                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (assignedTemplateID.Contains("T"))
                                {

                                    string strToRemove = assignedTemplateID.Trim(new char[] { 'T' }).ToString();
                                    ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                                    arrLst.Remove(strToRemove);

                                    string updatedStr = String.Join(",", arrLst.ToArray());

                                    this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                                    //Do Updation
                                    AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                }
                                else if (assignedTemplateID.Contains("W"))
                                {

                                    string strToRemove = assignedTemplateID.Trim(new char[] { 'W' }).ToString();
                                    ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                    arrLst.Remove(strToRemove);

                                    string updatedStr = String.Join(",", arrLst.ToArray());

                                    this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = updatedStr;

                                    //Do Updation
                                    AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                }

                           }

                            this.LoadAll();

                        } // end of if index is not -1
                }else if (cmbFilterBy.SelectedIndex == 1)
                {
                    if ((cmbGroup.SelectedIndex != -1) && (rowIndex != -1))
                    {
                        if (assignedTemplateID.Equals("00"))
                        {
                            for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                            {
                                string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                                if (!s3.Equals("00"))
                                {
                                    if (s3.Contains("T"))
                                    {
                                        string strToRemove = s3.Trim(new char[] { 'T'}).ToString();
                                        ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                                        arrLst.Remove(strToRemove);

                                        string updatedStr = String.Join(",", arrLst.ToArray());

                                        this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                                        //Do Updation
                                        AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                    }
                                }
                            }
                        }
                        else
                        {
                            string strToRemove = assignedTemplateID.Trim(new char[] { 'T'}).ToString();
                            ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                            arrLst.Remove(strToRemove);

                            string updatedStr = String.Join(",", arrLst.ToArray());

                            this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                            //Do Updation
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }

                        RefreshTemplate();
                    }// end of if index is not -1
                }
                else if (cmbFilterBy.SelectedIndex == 2)
                {
                    if (cmbGroup.SelectedIndex != -1)
                    {
                        
                        if (assignedTemplateID.Equals("00"))
                        {
                            for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                            {
                                string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                                if ((!s3.Equals("00")) && (s3.Contains("W")))
                                {
                                   
                                            string strToRemove = s3.Trim(new char[] { 'W' }).ToString();
                                            ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                            arrLst.Remove(strToRemove);

                                            string updatedStr = String.Join(",", arrLst.ToArray());

                                            this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = updatedStr;

                                            //Do Updation
                                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                       
                                }
                            }
                        }
                        else
                        {

                                    string strToRemove =  assignedTemplateID.Trim(new char[] { 'W' }).ToString();
                                    ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                    arrLst.Remove(strToRemove);

                                    string updatedStr = String.Join(",", arrLst.ToArray());

                                    this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = updatedStr;

                                    //Do Updation
                                    AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                                
                        }

                        this.WorkOrderRefresh(); 
                    }
                
                }
			}
		}

        



        private void RefreshTemplate()
        {
            //refresh
            LoadAllTemplateToTable();
            LoadAvailableTemplate();
            LoadAssignedTempalate();
        }

		/// <summary>
		/// Method used to Load all the template from
		/// the database to table
		/// </summary>
		private void LoadAllTemplateToTable()
		{
			DataSet tempDataSet = AppData.DA.Template.GetDataSet();
			this.TemplateDataTable = tempDataSet.Tables[0];
			this.TemplateDataTable.Constraints.Add("PK", this.TemplateDataTable.Columns["TemplateID"], true);
		}

		/// <summary>
		/// This method returns a dictionary that contains
		/// all the templates that are not assigned to the selected group
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, string> GetAvailableTemplate()
		{
			Dictionary<string, string> availableTemplate = new Dictionary<string, string>();
			Dictionary<string, string> AssignedTemplate = new Dictionary<string, string>();

			AssignedTemplate = GetAssignedTemplate();

			if (AssignedTemplate.Count > 0)
			{
				foreach (DataRow dr in this.TemplateDataTable.Rows)
				{
					if (!(AssignedTemplate.ContainsKey("T"+dr["TemplateID"].ToString())))
					{
						availableTemplate["T"+dr["TemplateID"].ToString()]=dr["Name"].ToString();
					}
				}
			}
			else
			{
				foreach (DataRow dr in this.TemplateDataTable.Rows)
				{
					availableTemplate["T" + dr["TemplateID"].ToString()] = dr["Name"].ToString();
				}
			}
			return availableTemplate;
		}

		/// <summary>
		/// This method returns a dictionary that contains
		/// all the assigned template to a selected group
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, string> GetAssignedTemplate()
		{
			Dictionary<string, string> assignedTemplate = new Dictionary<string, string>();
			DataTable dt = new DataTable();

			string selectedGroup = cmbGroup.SelectedItem.ToString();
			this.selectedRow = this.GroupDataTable.Rows.Find(selectedGroup);

			foreach (string templateID in this.selectedRow["TemplateID"].ToString().Split(','))
			{
				if (!String.IsNullOrEmpty(templateID))
				{
					DataRow temp = this.TemplateDataTable.Rows.Find(templateID);
					if (temp != null)
					{
						assignedTemplate["T"+temp["TemplateID"].ToString()] = temp["Name"].ToString();
					}
				}
			}
			return assignedTemplate;
		}

		/// <summary>
		/// Load the Assigned template in to the Asssigned Template listbox
		/// </summary>
		private void LoadAssignedTempalate()
		{
			lstAssignTemplateToGroup.DataSource = null;
			if (GetAssignedTemplate().Count > 0)
			{
				lstAssignTemplateToGroup.DataSource = new BindingSource(GetAssignedTemplate(), null);
			   lstAssignTemplateToGroup.DisplayMember = "Value";
			   lstAssignTemplateToGroup.ValueMember = "Key";
			}
		}

		/// <summary>
		/// Load the Available template in to the Availabel Template listbox
		/// </summary>
		private void LoadAvailableTemplate()
		{
			lstAvailableTemplate.DataSource = null;

			if (GetAvailableTemplate().Count > 0)
			{
			  lstAvailableTemplate.DataSource = new BindingSource(GetAvailableTemplate(), null);

			  lstAvailableTemplate.DisplayMember = "Value";
			  lstAvailableTemplate.ValueMember = "Key";
            }
			
		}



        #region added on 21 Feb 2020

        /// <summary>
        /// Method used to Load all the WorkOrder from
        /// the database to table
        /// </summary>
        private void LoadAllWorkOrderToTable()
        {
            DataSet tempDataSet = AppData.DA.iClassSeWorkOrders.GetDataSet();
            this.WorkOrderTable = tempDataSet.Tables[0];
            this.WorkOrderTable.Constraints.Add("PK", this.WorkOrderTable.Columns["WorkOrderID"], true);
        }


        private Dictionary<string, string> GetAssignedWorkOrder()
        {
            Dictionary<string, string> assignedTemplate = new Dictionary<string, string>();
            DataTable dt = new DataTable();

            string selectedGroup = cmbGroup.SelectedItem.ToString();
            this.selectedRow = this.GroupDataTable.Rows.Find(selectedGroup);

            foreach (string dataId in this.selectedRow["WorkOrderID"].ToString().Split(','))
            {
                if (!String.IsNullOrEmpty(dataId))
                {
                    DataRow temp = this.WorkOrderTable.Rows.Find(dataId);
                    if (temp != null)
                    {
                        assignedTemplate["W" + temp["WorkOrderID"].ToString()] = temp["Name"].ToString();
                    }
                }
            }
            return assignedTemplate;
        }


        private Dictionary<string, string> GetAvailableWorkOrder()
        {
            Dictionary<string, string> availableTemplate = new Dictionary<string, string>();
            Dictionary<string, string> AssignedTemplate = new Dictionary<string, string>();

            AssignedTemplate = GetAssignedWorkOrder();

            if (AssignedTemplate.Count > 0)
            {
                foreach (DataRow dr in this.WorkOrderTable.Rows)
                {
                    if (!(AssignedTemplate.ContainsKey("W" + dr["WorkOrderID"].ToString())))
                    {
                        availableTemplate["W" + dr["WorkOrderID"].ToString()] = dr["Name"].ToString();
                    }
                }
            }
            else
            {
                foreach (DataRow dr in this.WorkOrderTable.Rows)
                {
                    availableTemplate["W" + dr["WorkOrderID"].ToString()] = dr["Name"].ToString();
                }
            }
            return availableTemplate;
        }

        /// <summary>
        /// Load the Assigned work orders in to the Asssigned listbox
        /// </summary>
        private void LoadAssignedWorkOrder()
        {
            lstAssignTemplateToGroup.DataSource = null;
            if (GetAssignedWorkOrder().Count > 0)
            {
                lstAssignTemplateToGroup.DataSource = new BindingSource(GetAssignedWorkOrder(), null);
                lstAssignTemplateToGroup.DisplayMember = "Value";
                lstAssignTemplateToGroup.ValueMember = "Key";
            }
        }

        /// <summary>
        /// Load the Available work orders in to the Availabel listbox
        /// </summary>
        private void LoadAvailableWorkOrder()
        {
            lstAvailableTemplate.DataSource = null;

            if (GetAvailableWorkOrder().Count > 0)
            {
                lstAvailableTemplate.DataSource = new BindingSource(GetAvailableWorkOrder(), null);

                lstAvailableTemplate.DisplayMember = "Value";
                lstAvailableTemplate.ValueMember = "Key";
            }

        }

        private void WorkOrderRefresh()
        {
            LoadAllWorkOrderToTable();
            LoadAvailableWorkOrder();
            LoadAssignedWorkOrder();
        }
        #endregion



        #region Added  on 24 Feb 2020
        enum radioButtonSelected { Template,WorkOrder};

        private void cmbFilterBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbFilterBy.SelectedIndex == 0)
            {
                if (cmbGroup.Properties.Items.Count > 0)
                {
                    LoadAll();
                }
            }
            else if (cmbFilterBy.SelectedIndex == 1)
            {
                if (cmbGroup.Properties.Items.Count > 0)
                {
                    RefreshTemplate();
                }
            }
            else if (cmbFilterBy.SelectedIndex == 2)
            {
                if (cmbGroup.Properties.Items.Count > 0)
                {
                    WorkOrderRefresh(); 
                }
            }
        }

        private void LoadAll()
        {
             this.LoadAllTemplateToTable();
             this.LoadAllWorkOrderToTable();
            Dictionary<string, string> availableList = new Dictionary<string, string>();
                Dictionary<string, string> assignedList = new Dictionary<string, string>();

                foreach (KeyValuePair<string, string> kvp in GetAvailableTemplate())
                {
                    availableList[kvp.Key] = kvp.Value;
                }

                foreach (KeyValuePair<string,string> kvp in GetAvailableWorkOrder())
                {
                    availableList[kvp.Key] = kvp.Value;
                }

                foreach (KeyValuePair<string, string> kvp in GetAssignedTemplate())
                {
                    assignedList[kvp.Key] = kvp.Value;
                }

                foreach (KeyValuePair<string, string> kvp in GetAssignedWorkOrder())
                {
                    assignedList[kvp.Key] = kvp.Value;
                }

                //avilable.
                lstAvailableTemplate.DataSource = null;

                if (availableList.Count > 0)
                {
                    lstAvailableTemplate.DataSource = new BindingSource(availableList, null);

                    lstAvailableTemplate.DisplayMember = "Value";
                    lstAvailableTemplate.ValueMember = "Key";
                }

                //assigned

                lstAssignTemplateToGroup.DataSource = null;
                if (assignedList.Count > 0)
                {
                    lstAssignTemplateToGroup.DataSource = new BindingSource(assignedList, null);
                    lstAssignTemplateToGroup.DisplayMember = "Value";
                    lstAssignTemplateToGroup.ValueMember = "Key";
                }


               

        }
        #endregion

        #region added on 25 Feb 2020
        private void btnUnAssignedAll_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
           
            int rowIndex = FindRowIndex();

            if (cmbFilterBy.SelectedIndex == 0)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                    for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                    {
                        string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                        if (!s3.Equals("00"))
                        {
                            if (s3.Contains("T"))
                            {
                                string strToRemove = s3.Trim(new char[] { 'T' }).ToString();
                                ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                                arrLst.Remove(strToRemove);

                                string updatedStr = String.Join(",", arrLst.ToArray());

                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                                //Do Updation
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                            }
                            else
                            {

                                string s4 = s3.Trim(new char[] { 'W' }).ToString();
                                ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                arrLst.Remove(s4);
                                string s5 = string.Join(",", arrLst.ToArray());
                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = s5;

                                //Do Updation
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);

                            }
                        }
                    }

                    //refreh
                    this.LoadAll();

                } // end if index -1.
            }

            else if (cmbFilterBy.SelectedIndex == 1)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                    
                    for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                    {
                        string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                        if (!s3.Equals("00"))
                        {
                            if (s3.Contains("T"))
                            {
                                string strToRemove = s3.Trim(new char[] { 'T' }).ToString();
                                ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString().Split(','));
                                arrLst.Remove(strToRemove);

                                string updatedStr = String.Join(",", arrLst.ToArray());

                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = updatedStr;

                                //Do Updation
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                            }
                             
                        }
                    }

                    //refreh
                    RefreshTemplate();

                } // end if index -1.
            }

            else if (cmbFilterBy.SelectedIndex == 2)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                   
                    for (int i = 0; i < lstAssignTemplateToGroup.ItemCount; i++)
                    {
                        string s3 = lstAssignTemplateToGroup.GetItemValue(i).ToString();
                        if ((!s3.Equals("00")) && (s3.Contains("W")))
                        {
                           
                                string strToRemove = s3.Trim(new char[] { 'W' }).ToString();
                                ArrayList arrLst = new ArrayList(this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString().Split(','));
                                arrLst.Remove(strToRemove);

                                string updatedStr = String.Join(",", arrLst.ToArray());

                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = updatedStr;

                                //Do Updation
                                AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                           

                        }
                    }

                    //refreh
                    this.WorkOrderRefresh(); 

                } // end if index -1.
            }


            Cursor.Current = Cursors.Default;
        }
        private void btnAssignedAll_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;


            int rowIndex = FindRowIndex();

            if (cmbFilterBy.SelectedIndex == 0)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                    int selectedIndex = lstAvailableTemplate.SelectedIndex;
                    for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                    {
                        string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                       
                        if (s7.Contains("T"))
                        {

                            string templateIdToAdd = s7.Trim(new char[] { 'T' }).ToString();

                            string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                            if (string.IsNullOrEmpty(strGTemplateID))
                            {
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                            }
                            else
                            {
                                string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                            }
                            //Do Updation of group records
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }
                        else
                        {
                            string s8 = s7.Trim(new char[] { 'W' }).ToString();  
                            string strWorkOrderID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();
                            if (string.IsNullOrEmpty(strWorkOrderID))
                            {
                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = s8;
                            }
                            else
                            {
                                string myval = string.Format("{0},{1}", strWorkOrderID, s8);
                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = myval;
                            }

                            //Do Updation of group records
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }


                    }

                    //refreh
                    this.LoadAll();

                } // end if index -1.
            }

            else if (cmbFilterBy.SelectedIndex == 1)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                    for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                    {
                        string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                        if ((!s7.Equals("00")) &&( s7.Contains("T")))
                        {

                            string templateIdToAdd = s7.Trim(new char[] { 'T' }).ToString();

                            string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["TemplateID"].ToString();

                            if (string.IsNullOrEmpty(strGTemplateID))
                            {
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = templateIdToAdd;
                            }
                            else
                            {
                                string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                this.GroupDataTable.Rows[rowIndex]["TemplateID"] = str;
                            }
                            //Do Updation of group records
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }


                    }

                    //refreh
                    RefreshTemplate();

                } // end if index -1.
            }

            else if (cmbFilterBy.SelectedIndex == 2)
            {
                if ((cmbGroup.SelectedIndex != -1))
                {
                    for (int i = 0; i < lstAvailableTemplate.ItemCount; i++)
                    {
                        string s7 = lstAvailableTemplate.GetItemValue(i).ToString();
                        if ((!s7.Equals("00")) && (s7.Contains("W")))
                        {

                            string templateIdToAdd = s7.Trim(new char[] { 'W' }).ToString();

                            string strGTemplateID = this.GroupDataTable.Rows[rowIndex]["WorkOrderID"].ToString();

                            if (string.IsNullOrEmpty(strGTemplateID))
                            {
                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = templateIdToAdd;
                            }
                            else
                            {
                                string str = String.Format("{0},{1}", strGTemplateID, templateIdToAdd);
                                this.GroupDataTable.Rows[rowIndex]["WorkOrderID"] = str;
                            }
                            //Do Updation of group records
                            AppData.DA.Group.UpdateRecords(this.GroupDataTable);
                        }


                    }

                    //refreh
                    this.WorkOrderRefresh(); 

                } // end if index -1.
            }
            Cursor.Current = Cursors.Default;
        }

       
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateAssignToGroup));
            this.lstAvailableTemplate = new DevExpress.XtraEditors.ListBoxControl();
            this.lstAssignTemplateToGroup = new DevExpress.XtraEditors.ListBoxControl();
            this.cmbGroup = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lstGroups = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnAssigned = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnAssigned = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cmbFilterBy = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnAssignedAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnUnAssignedAll = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.lstAvailableTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstAssignTemplateToGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterBy.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lstAvailableTemplate
            // 
            resources.ApplyResources(this.lstAvailableTemplate, "lstAvailableTemplate");
            this.lstAvailableTemplate.Name = "lstAvailableTemplate";
            // 
            // lstAssignTemplateToGroup
            // 
            resources.ApplyResources(this.lstAssignTemplateToGroup, "lstAssignTemplateToGroup");
            this.lstAssignTemplateToGroup.Name = "lstAssignTemplateToGroup";
            // 
            // cmbGroup
            // 
            resources.ApplyResources(this.cmbGroup, "cmbGroup");
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbGroup.Properties.Buttons"))))});
            this.cmbGroup.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
            // 
            // lstGroups
            // 
            resources.ApplyResources(this.lstGroups, "lstGroups");
            this.lstGroups.Name = "lstGroups";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // btnAssigned
            // 
            resources.ApplyResources(this.btnAssigned, "btnAssigned");
            this.btnAssigned.Name = "btnAssigned";
            this.btnAssigned.Click += new System.EventHandler(this.btnAssigned_Click);
            // 
            // btnUnAssigned
            // 
            resources.ApplyResources(this.btnUnAssigned, "btnUnAssigned");
            this.btnUnAssigned.Name = "btnUnAssigned";
            this.btnUnAssigned.Click += new System.EventHandler(this.btnUnAssigned_Click);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // cmbFilterBy
            // 
            resources.ApplyResources(this.cmbFilterBy, "cmbFilterBy");
            this.cmbFilterBy.Name = "cmbFilterBy";
            this.cmbFilterBy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbFilterBy.Properties.Buttons"))))});
            this.cmbFilterBy.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbFilterBy.SelectedIndexChanged += new System.EventHandler(this.cmbFilterBy_SelectedIndexChanged);
            // 
            // btnAssignedAll
            // 
            resources.ApplyResources(this.btnAssignedAll, "btnAssignedAll");
            this.btnAssignedAll.Name = "btnAssignedAll";
            this.btnAssignedAll.Click += new System.EventHandler(this.btnAssignedAll_Click);
            // 
            // btnUnAssignedAll
            // 
            resources.ApplyResources(this.btnUnAssignedAll, "btnUnAssignedAll");
            this.btnUnAssignedAll.Name = "btnUnAssignedAll";
            this.btnUnAssignedAll.Click += new System.EventHandler(this.btnUnAssignedAll_Click);
            // 
            // TemplateAssignToGroup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUnAssignedAll);
            this.Controls.Add(this.btnAssignedAll);
            this.Controls.Add(this.cmbFilterBy);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.btnUnAssigned);
            this.Controls.Add(this.btnAssigned);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lstGroups);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.lstAssignTemplateToGroup);
            this.Controls.Add(this.lstAvailableTemplate);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateAssignToGroup";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.lstAvailableTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstAssignTemplateToGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFilterBy.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
