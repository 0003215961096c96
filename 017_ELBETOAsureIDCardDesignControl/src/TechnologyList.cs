/*
 * Holds list types used by the card designer: technology design objects with helpers to create one
 * from device info and to find one by driver name, and drawn design objects that convert to
 * template visuals. A typed read-only wrapper over the drawn list completes the set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
	#region TechnologyList

	/// <summary>
	/// AddTechnology picks the object type from the device info. Drivers not using IDirector map by
	/// name to a command-line or mini object, or else an Ise object tied to the work order manager.
	/// IDirector drivers get a generic object carrying the driver name.
	/// </summary>
	public sealed class TechnologyList : ChangeReportingList<IDesignObjectTechnology>
	{
        // Add known technology to the technology collection
        public bool AddTechnology(DataSourceManager dataSourceManager,
                                  TechnologyDeviceInfo techDeviceInfo,
                                  ITechnologyTree techTree)
        {
            // Create object
            var newTechnologyObject = techDeviceInfo.UsesIDirectorTechnology == false ? 
                                      techDeviceInfo.DriverName == TemplateCommandLineTechnology.COMMAND_LINE_TECH_NAME ? new AsDesignObjectCmdLineTechnology(null, techTree) as IDesignObjectTechnology   :
                                      techDeviceInfo.DriverName == TemplateMiniTechnology.MINI_TECH_NAME                ? new AsDesignObjectMiniTechnology   (null, techTree) as IDesignObjectTechnology   :
                                                                                                                          new AsDesignObjectIseTechnology   (dataSourceManager.DesignControl.IClassSeDataManager.WorkOrderManager, null, techTree) as IDesignObjectTechnology     :
                                                                                                                          new AsDesignObjectTechnology      (null, techDeviceInfo.DriverName, techTree) as IDesignObjectTechnology;

            // User hit cancel
            if (newTechnologyObject == null || !newTechnologyObject.ShowProperties(dataSourceManager, true))
                return false;
                
            // Add to collection
            base.Add(newTechnologyObject);
            // Reached only when ShowProperties returned true; a cancelled dialog leaves the list
            // unchanged and returns false.
            return true;
        }

        // Find technology in technology collection
        public IDesignObjectTechnology FindTechnology(TechnologyDeviceInfo techDeviceInfo)
        {
            // Returns the first entry whose DriverName matches, skipping null entries, so later
            // duplicates are never returned.
            foreach (IDesignObjectTechnology dTech in this)
            {
                if (dTech != null    && 
                    dTech.DriverName == techDeviceInfo.DriverName)
                    return dTech;
            }

            // No entry matched the driver name.
            return null;
        }
	}

	#endregion

	#region DesignObjectList

    public sealed class DesignObjectList : System.Collections.Generic.List<AsDesignObjectDrawn>
    {
        public DesignObjectList() : base() { }
        public DesignObjectList(int capacity) : base(capacity) { }

        /// <summary>
        /// Adds the argument only if it is an AsDesignObjectDrawn, so any other input, null
        /// included, gives an empty list.
        /// </summary>
        public DesignObjectList(object designObject) : this(1)
        { 
            if (designObject is AsDesignObjectDrawn) 
                Add((AsDesignObjectDrawn)designObject);
        }
        
        public DesignObjectList(ICollection<AsDesignObjectDrawn> designObjects)
        {
            // Capacity is preset to the source count; the is check drops null entries, so the list
            // can end shorter.
            Capacity = designObjects.Count;
            foreach (var obj in designObjects)
            {
                if (obj is AsDesignObjectDrawn)
                    Add(obj);
            }
        }

        /// <summary>
        /// Hides List.AsReadOnly to return the typed wrapper, which wraps this list so later
        /// changes show through.
        /// </summary>
        public ReadOnlyDesignObjectCollection AsReadOnly()
        { return new ReadOnlyDesignObjectCollection(this); }

        public System.Collections.Generic.List<ITemplateObjectVisual> AsTemplateObjectVisualList()
        {
            System.Collections.Generic.List<ITemplateObjectVisual> tempObjects = new System.Collections.Generic.List<ITemplateObjectVisual>();

            // Each TemplateObject is cast to ITemplateObjectVisual; one that is not throws
            // InvalidCastException.
            foreach(AsDesignObjectDrawn dObj in this)
                tempObjects.Add((ITemplateObjectVisual)dObj.TemplateObject);

            return tempObjects;
        }
    }

    #endregion

	#region ReadOnlyDesignObjectCollection

    // We need a wrapper class here because of the way generics work with co-variant and contra-variant types
    public sealed class ReadOnlyDesignObjectCollection : ReadOnlyCollection<AsDesignObjectDrawn>
    {
        public ReadOnlyDesignObjectCollection(IList<AsDesignObjectDrawn> list) : base(list) { }
    }

    #endregion
}
