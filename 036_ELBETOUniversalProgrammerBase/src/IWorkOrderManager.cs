/*
 * Saves, lists, renames and removes work orders that are stored as named XML, and checks whether a
 * name is valid.
 */
using System;
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
	public interface IWorkOrderManager
	{
		List<string> GetReservedTableNames();

		List<WorkOrderRecord> GetList(Boolean retrieveWorkOrderData);

		List<WorkOrderRecord> GetSortedRecentWorkOrders();

		/// <summary>
		/// The ID of the saved record comes back through workOrderID.
		/// </summary>
		bool SaveWorkOrder(string name, string workOrderXml, out int workOrderID);

		string GetWorkOrderXml(int workOrderID);

		bool Rename(WorkOrderRecord selectedWorkOrder, string newName);

		bool Remove(WorkOrderRecord workOrder);

		bool WorkOrderNameIsValid(string workOrderName);
	}
}
