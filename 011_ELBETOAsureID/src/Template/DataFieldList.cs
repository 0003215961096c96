/*
 * A list of template data containers with a lookup by name. FindByName returns the first entry
 * whose FieldName equals the name exactly and case-sensitively, or null when none matches.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    public class DataFieldList : List<ITemplateDataContainer>
	{
		public DataFieldList()
			: base()
		{
		}

        public DataFieldList(int capacity)
            : base(capacity)
		{
		}

        public DataFieldList(IEnumerable<ITemplateDataContainer> collection)
            : base(collection)
		{
		}

		public ITemplateDataContainer FindByName(string name)
		{
			foreach (ITemplateDataContainer dataField in this)
				if (dataField.FieldName.Equals(name))
					return dataField;
			return null;
		}
	}
}
