/*
 * Stores iClass SE work orders as named records holding XML text through DA.iClassSeWorkOrders. It
 * keeps each order's dynamic data table in step through the data manager given to the constructor.
 * Saving by name updates an existing record or adds a new one. Opening an order's XML and saving
 * it both stamp LastOpenedDate, which GetSortedRecentWorkOrders sorts on. Renaming rewrites the
 * Name attribute inside the XML, updates the record and then renames the table; removing deletes
 * the record and then drops the table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.AsureID.AppData;
using System.Diagnostics;
using System.Xml;

namespace ELBETO.AsureID.Common
{
  public class iClassSeWorkOrderManager : IWorkOrderManager
  {
    #region Fields

    /// <summary>
    /// Supplies DynamicWorkOrderDataMan, which holds the per-order tables named after the work
    /// orders.
    /// </summary>
    private iClassSeDataManager _dataManager;

    #endregion

    /// <summary>
    /// ctor
    /// </summary>
    public iClassSeWorkOrderManager(iClassSeDataManager dataManager)
    {
      _dataManager = dataManager;
    }      

    #region Helper Functions
    /// <summary>
    /// Linear scan of all records, fetched without their XML. The name comparison is exact and
    /// case-sensitive, and the first match wins.
    /// </summary>
    private WorkOrderRecord GetWorkOrderRecordByName(string workOrderName, bool retrieveWorkOrderData)
    {
      foreach (WorkOrderRecord wor in GetList(false))
      {
        if (wor.Name == workOrderName)
        {
          return wor;
        }
      }

      return null;
    }
    #endregion

    public List<string> GetReservedTableNames()
    {
      return DA.Database.RESERVED_TABLE_NAMES;
    }

    public List<WorkOrderRecord> GetList(bool retrieveWorkOrderData)
    {
      return DA.iClassSeWorkOrders.GetList(retrieveWorkOrderData);
    }    

    public bool WorkOrderNameIsValid(string newTemplateName)
    {
      // ensure that we do not have this table already in there
      foreach (string name in ELBETO.UniversalProgrammer.DataManager.SQLiteWorkOrderManager.RESERVED_TABLE_NAMES)
      {
        // Case-insensitive: a name that differs from a reserved table name only in letter case is
        // rejected.
        if (string.Compare(name, newTemplateName, true) == 0)
        {
          return false;
        }
      }

      return true;
    }

    public bool SaveWorkOrder(WorkOrderRecord workOrderRec, out int workOrderID)
    {
      // workOrderID stays 0 unless Update succeeds; then it is the record's ID.
      workOrderID = 0;
      if (DA.iClassSeWorkOrders.Update(workOrderRec))
      {
        workOrderID = workOrderRec.ID;
        return true;
      }
      return false;
    }

    public bool SaveWorkOrder(string name, string workOrderXml, out int workOrderID)
    {
      workOrderID = 0;

      // check if the name exists
      WorkOrderRecord woRec = GetWorkOrderRecordByName(name, false);

      // An existing record keeps its ID and gets the new XML and a fresh timestamp. workOrderID is
      // set before the update, so it holds that ID even when Update fails.
      if (woRec != null)
      {
        // update
        workOrderID = woRec.ID;
        woRec.WorkOrderData = workOrderXml;
        woRec.LastOpenedDate = DateTime.Now;
        return DA.iClassSeWorkOrders.Update(woRec);
      }
      else
      {
        // add
        WorkOrderRecord workOrderRec = new WorkOrderRecord()
        {
          ID = 0,
          Name = name,
          WorkOrderData = workOrderXml,
          LastOpenedDate = DateTime.Now
        };

        // ID 0 marks a new record; after a successful Add, workOrderID is taken from the record.
        if (DA.iClassSeWorkOrders.Add(workOrderRec))
        {
          workOrderID = workOrderRec.ID;
          return true;
        }
      }
      return false;
    }    

    public List<WorkOrderRecord> GetSortedRecentWorkOrders()
    {
      List<WorkOrderRecord> recentWorkOrders = GetList(false);

      // sort the work orders by date and time
      recentWorkOrders.Sort((rec1, rec2) =>
      {
        // Ascending by LastOpenedDate, so the least recently opened order comes first and the
        // newest last.
        return rec1.LastOpenedDate.CompareTo(rec2.LastOpenedDate);
      });

      return recentWorkOrders;
    }

    public string GetWorkOrderXml(int workOrderID)
    {
      WorkOrderRecord woRec = DA.iClassSeWorkOrders.Get(workOrderID);

      if (woRec != null)
      {
        // update time stamp
        woRec.LastOpenedDate = DateTime.Now;
        // Reading the XML counts as opening the order and moves it in the recent list; the update
        // result is not checked.
        DA.iClassSeWorkOrders.Update(woRec);

        return woRec.WorkOrderData;
      }

      // Null when no record has this ID.
      return null;
    }

    public bool Remove(WorkOrderRecord workOrder)
    {
      // The record is deleted first. The result is true only when the table existed and was
      // dropped, so an order without a table returns false after its record is already gone.
      DA.iClassSeWorkOrders.Delete(workOrder.ID);
      bool drop = _dataManager.DynamicWorkOrderDataMan.TableExists(workOrder.Name);
      return (drop && _dataManager.DynamicWorkOrderDataMan.DeleteTable(workOrder.Name));
    }

    public bool Rename(WorkOrderRecord selectedWorkOrder, string newName)
    {
      // The old name is kept for the table rename after the record is saved.
      string oldName = (string)selectedWorkOrder.Name.Clone();
      selectedWorkOrder.Name = newName;

      try
      {
        XmlDocument xmlDoc = new XmlDocument();
        // A null XmlResolver keeps LoadXml from fetching external resources such as DTDs.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(selectedWorkOrder.WorkOrderData);

        // find the WorkOrder node
        XmlNodeList nodes = xmlDoc.SelectNodes("WorkOrder");

        // The query matches only a root element named WorkOrder; otherwise the XML is written back
        // unchanged.
        if (nodes.Count > 0)
        {
          XmlNode node = nodes[0].Attributes.GetNamedItem("Name");
          if (node != null)
          {
            node.Value = newName;
          }
        }

        // save the xml        
        StringBuilder xmlString = new StringBuilder();
        // The document is serialized into a string and stored back in the record before the
        // database update.
        using (XmlWriter writer = XmlWriter.Create(xmlString))
        {
          xmlDoc.Save(writer);
          selectedWorkOrder.WorkOrderData = xmlString.ToString();
        }
      }
      catch (Exception ex)
      {
        // Any XML error is logged and returns false before the database is touched, though the
        // record object already carries the new name.
        Logging.Instance.LogException(typeof(iClassSeWorkOrderManager), TraceEventType.Error, ex);
        return false;
      }
      
      // The table is renamed only after the record update succeeds.
      if (DA.iClassSeWorkOrders.Update(selectedWorkOrder))
      {
        _dataManager.DynamicWorkOrderDataMan.RenameTable(oldName, newName);
        return true;
      }

      return false;
    }
  }
}
