/*
 * Declares a card template's view of its template, table and data view names, master and child
 * template IDs, cards, dirty and data-bound state, data field manager and card database.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Leadtools.Codecs;

using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Represents a template in the AsureID application.
	/// </summary>
	public interface ITemplate
	{
		#region Properties

		string TemplateName 
        { 
            get; 
            set; 
        }

		string TableName 
        { 
            get; 
            set; 
        }

		string DataViewName 
        { 
            get; 
            set; 
        }

		/// <summary>
		/// The master ID is a long, the same element type that ChildTemplateIDList holds.
		/// </summary>
		long MasterTemplateID
		{
			get;
			set;
		}

		/// <summary>
		/// With only a getter, callers can change the returned list's contents but cannot swap in
		/// another list.
		/// </summary>
		List<long> ChildTemplateIDList 
        { 
            get; 
        }

		IList<ICard> Cards
		{
			get;
		}

		bool Dirty 
        { 
            get; 
        }

		bool IsDataBound
		{
			get;
		}
        DataFieldManager DataFieldManager
        {
            get;
            set;
        }

        CardDatabase CardDatabase 
        { 
            get; 
        }
        #endregion Properties
    }
}
