/*
 * Keeps work orders as rows of a WorkOrders table, each with an ID, a name, an XML body and a
 * last-opened time stored as DateTime ticks. It reaches that table only through the owning data
 * manager's dynamic work-order data manager. Lookups by name load the whole list and compare names
 * exactly. Saving either updates the row with that name or adds a new row and reads it back to
 * learn its ID. Opening a work order's XML stamps its last-opened time, and removing or renaming a
 * work order also drops or renames the table of the same name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Xml;
using SysIo = System.IO;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  public class SQLiteWorkOrderManager : Base.IWorkOrderManager
  {
    public const string DATABASE_NAME = "iCLASS_SE_Encoder.db";

    #region Work Order Static variables

    const string WORK_ORDER_FILE_EXTENSION = "wor";
    const string WORK_ORDERS_TABLE_NAME = "WorkOrders";
    const string WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME = "ID";
    const string WORK_ORDERS_NAME_COLUMN_NAME = "Name";
    const string WORK_ORDERS_XMLDATA_COLUMN_NAME = "XmlData";
    const string WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME = "LastOpenedDate";
    private SQLiteDataManager _dataManager = null;

    #endregion Work Order Static variables

    /// <summary>
    /// Built from the shared application data folder plus a backslash-separated subfolder that ends
    /// in a separator, so DATABASE_FULL_PATH can be a plain concatenation.
    /// </summary>
    public static string DATABASE_FOLDER_PATH = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                             @"\QuaroFen\iCLASS SE Encoder\";

    public static string DATABASE_FULL_PATH = DATABASE_FOLDER_PATH + DATABASE_NAME;

    /// <summary>
    /// Names a work order may not take, since work orders and their tables share names.
    /// WorkOrderNameIsValid compares against them case-insensitively.
    /// </summary>
    public static string[] RESERVED_TABLE_NAMES = {WORK_ORDERS_TABLE_NAME};
    #region Work Order Methods

    public SQLiteWorkOrderManager(SQLiteDataManager dataManager)
    {
      _dataManager = dataManager;
    }

    /// <summary>
    /// Scans all records and returns the first whose name is exactly equal, case included, or null
    /// when none matches. The XML is never fetched here.
    /// </summary>
    private WorkOrderRecord GetWorkOrderRecordByName(string workOrderName, bool retrieveWorkOrderData)
    {
      foreach (WorkOrderRecord _workOrder in GetList(false))
      {
        if (_workOrder.Name == workOrderName)
        {
          return _workOrder;
        }
      }

      return null;
    }

    #endregion

    #region IWorkOrderManager Members

    public List<string> GetReservedTableNames()
    {
      return new List<string>(RESERVED_TABLE_NAMES);
    }

    /// <summary>
    /// Requests only the columns needed, adding the XML column only when asked, so records from a
    /// false call have no WorkOrderData. LastOpenedDate is rebuilt from stored ticks; for example,
    /// 0 gives DateTime.MinValue.
    /// </summary>
    public List<WorkOrderRecord> GetList(bool retrieveWorkOrderData)
    {
      //1. Get the work order datatable for the internal work order table
      var columnNames = new List<string>(3);
      List<WorkOrderRecord> workOrderRecords = new List<WorkOrderRecord>();
      columnNames.Add(WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_NAME_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME);
      if (retrieveWorkOrderData)
      {
        columnNames.Add(WORK_ORDERS_XMLDATA_COLUMN_NAME);
      }

      DataTable dt = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(WORK_ORDERS_TABLE_NAME, columnNames);
      foreach (DataRow row in dt.Rows)
      {
        WorkOrderRecord record = new WorkOrderRecord
          {
            ID = Convert.ToInt32(row[WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME]), 
            Name = (string) row[WORK_ORDERS_NAME_COLUMN_NAME],
            LastOpenedDate = new DateTime(Convert.ToInt64(row[WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME]))
          };

        if (retrieveWorkOrderData)
        {
          record.WorkOrderData = (string) row[WORK_ORDERS_XMLDATA_COLUMN_NAME];
        }

        workOrderRecords.Add(record);
      }

      return workOrderRecords;
    }

    public bool WorkOrderNameIsValid(string newTemplateName)
    {
      foreach (string tableName in RESERVED_TABLE_NAMES)
      {
        // The comparison ignores case, so "workorders" is rejected just like "WorkOrders".
        if (String.Compare(tableName, newTemplateName, true) ==  0)
        {
          return false;
        }
      }

      return true;
    }

    public bool SaveWorkOrder(string name, string workOrderXml, out int workOrderID)
    {
      workOrderID = 0;
      WorkOrderRecord existingRecord = GetWorkOrderRecordByName(name, false);

      DataTable dt = new DataTable(WORK_ORDERS_TABLE_NAME);
      dt.Columns.AddRange(new[] { new DataColumn(WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME, typeof(Int32)), 
                                  new DataColumn(WORK_ORDERS_NAME_COLUMN_NAME, typeof(string)),
                                  new DataColumn(WORK_ORDERS_XMLDATA_COLUMN_NAME, typeof(string)),
                                  new DataColumn(WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME, typeof(long))});
      // The ID is null for a new name, so the row is added without one. The tick value marks the
      // row as opened now.
      dt.Rows.Add(new object[] { existingRecord != null ? (object)existingRecord.ID : null, name, workOrderXml, DateTime.Now.Ticks });

      if (existingRecord != null)
      {
        workOrderID = existingRecord.ID;
        return _dataManager.DynamicWorkOrderDataMan.UpdateRecords(dt, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME);
      }

      // After adding, the record is looked up by name again, because the new ID is only known from
      // the stored row. If that lookup fails, the method returns false and workOrderID stays 0.
      if (_dataManager.DynamicWorkOrderDataMan.AddRecords(dt, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME))
      {
        WorkOrderRecord workOrder = GetWorkOrderRecordByName(name, false);
        if (workOrder != null)
        {
          workOrderID = workOrder.ID;
          return true;
        }
      }

      return false;
    }

    public List<WorkOrderRecord> GetSortedRecentWorkOrders()
    {
      List<WorkOrderRecord> workOrders = GetList(false);

      // Sorts in ascending order, so the least recently opened work order comes first.
      workOrders.Sort(delegate(WorkOrderRecord rec1, WorkOrderRecord rec2)
        {
          return rec1.LastOpenedDate.CompareTo(rec2.LastOpenedDate);
        });

      return workOrders;
    }

    public string GetWorkOrderXml(int workOrderID)
    {
      List<string> columnNames = new List<string>(3);
      columnNames.Add(WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_XMLDATA_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME);

      // Filters by ID, and only a result of exactly one row counts as found.
      DataTable dt = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(WORK_ORDERS_TABLE_NAME, columnNames, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME, workOrderID);

      if (dt.Rows.Count == 1)
      {
        // Writing the ticks back before returning records this read as the latest opening, which
        // GetSortedRecentWorkOrders then uses.
        dt.Rows[0][WORK_ORDERS_LAST_OPENED_DATE_COLUMN_NAME] = DateTime.Now.Ticks;
        _dataManager.DynamicWorkOrderDataMan.UpdateRecords(dt, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME);

        return dt.Rows[0][WORK_ORDERS_XMLDATA_COLUMN_NAME] as string;
      }

      return null;
    }

    /// <summary>
    /// Removes the record by ID, then drops the table with the same name. Returns true only when
    /// that table existed and was deleted, so a work order without a table reports false even
    /// though its record is gone.
    /// </summary>
    public bool Remove(WorkOrderRecord workOrder)
    {
      _dataManager.DynamicWorkOrderDataMan.RemoveRecords(WORK_ORDERS_TABLE_NAME, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME, new List<object>(new object[] { workOrder.ID }));

      if (_dataManager.DynamicWorkOrderDataMan.TableExists(workOrder.Name))
      {
        return _dataManager.DynamicWorkOrderDataMan.DeleteTable(workOrder.Name);
      }

      return false;
    }

    public bool Rename(WorkOrderRecord selectedWorkOrder, String newName)
    {
      List<string> columnNames = new List<string>(3);
      columnNames.Add(WORK_ORDERS_XMLDATA_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME);
      columnNames.Add(WORK_ORDERS_NAME_COLUMN_NAME);

      DataTable dt = _dataManager.DynamicWorkOrderDataMan.GetDataForTable(WORK_ORDERS_TABLE_NAME, columnNames, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME, selectedWorkOrder.ID);

      // The ID must match a row, since the first row is read without checking the row count.
      string xmlData = dt.Rows[0][WORK_ORDERS_XMLDATA_COLUMN_NAME] as string;

      try
      {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xmlData);
        // Only a root element named WorkOrder that has a Name attribute gets the new name. Any
        // other XML is written back with its content unchanged.
        var nodes = doc.SelectNodes("WorkOrder");
        if (nodes.Count > 0)
        {
          XmlNode node = nodes[0].Attributes.GetNamedItem(WORK_ORDERS_NAME_COLUMN_NAME);
          if (node != null)
          {
            node.Value = newName;
          }
        }

        var builder = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(builder))
        {
          doc.Save(writer);
          dt.Rows[0][WORK_ORDERS_XMLDATA_COLUMN_NAME] = builder.ToString();
        }
      }
      catch (Exception ex)
      {
        // Malformed XML ends the rename here, and nothing is written to the table.
        Logging.Instance.LogException(typeof(SQLiteWorkOrderManager), TraceEventType.Error, ex);
        return false;
      }

      // The ID is set again so UpdateRecords can find the row by its key.
      dt.Rows[0][WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME] = selectedWorkOrder.ID;
      dt.Rows[0][WORK_ORDERS_NAME_COLUMN_NAME] = newName;

      if (_dataManager.DynamicWorkOrderDataMan.UpdateRecords(dt, WORK_ORDERS_PRIMARY_KEY_COLUMN_NAME))
      {
        // The table is renamed only after the record update succeeds, and the result of the rename
        // is not checked.
        _dataManager.DynamicWorkOrderDataMan.RenameTable(selectedWorkOrder.Name, newName);
        return true;
      }

      return false;
    }

    #endregion
  }
}
