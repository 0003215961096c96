/*
 * Carries the data source, table and two field names from a field-binding change; the fields are
 * internal, so only this assembly reads them.
 */
using System;

using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.CardDesign.Control
{
	public class DataSourceChangedEventArgs: EventArgs
	{
		internal DataSource DataSource = null;
		internal string     TableName = "";
		internal string     FieldName = "";
		internal string     FieldName2 = "";

		public DataSourceChangedEventArgs(DataSource dataSource, string table, string field, string field2)
		{
			DataSource = dataSource;
			TableName  = table;
			FieldName  = field;
			FieldName2 = field2;
		}
	}
}
