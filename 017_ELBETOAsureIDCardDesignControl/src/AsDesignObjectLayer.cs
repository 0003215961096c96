/*
 * Holds the design objects of one card panel as an ordered list. Its list-style members and its
 * enumeration forward to an internal DesignObjectList, in list order. Add stamps the layer's
 * PanelType onto each object it receives. Visible raises LayerVisibilityChanged only when the
 * value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectLayer : IEnumerable<AsDesignObjectDrawn>
    {
        /// <summary>
        /// The parameterless and list constructors leave this at the enum's default; only the
        /// PanelType constructor or setter changes it.
        /// </summary>
        private PanelType m_panelType;

        /// <summary>
        /// Layers start visible, so the first assignment of true raises no event.
        /// </summary>
        private bool m_bVisible = true;
        public event EventHandler<LayerEventArgs> LayerVisibilityChanged;

        readonly DesignObjectList m_lstObject;

        /// <summary>
        /// Empty layer, add objects to the Objects property
        /// </summary>
        public AsDesignObjectLayer()
        {
            m_lstObject = new DesignObjectList();
        }

        public AsDesignObjectLayer(PanelType panelType)
        {
            m_panelType = panelType;
            m_lstObject = new DesignObjectList();
        }

        /// <summary>
        /// Objects passed here keep whatever Panel they already have, because only Add assigns it.
        /// </summary>
        public AsDesignObjectLayer(IEnumerable<AsDesignObjectDrawn> inList)
        {
            m_lstObject = new DesignObjectList(inList);
        }

        DesignObjectList Objects
        {
            get { return m_lstObject; }
        }

        public PanelType PanelType
        {
            get { return m_panelType; }
            set { m_panelType = value; }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set
            {
                if (m_bVisible != value)
                {
                    m_bVisible = value;
                    //Only trigger if something's changed.
                    if (LayerVisibilityChanged != null)
                        LayerVisibilityChanged.Invoke(this, new LayerEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Returns the objects' visual template objects, as built by DesignObjectList.
        /// </summary>
        public List<ITemplateObjectVisual> GetVisualTemplateObjectList()
        {
            return Objects.AsTemplateObjectVisualList();
        }

        public IEnumerator<AsDesignObjectDrawn> GetEnumerator()
        {
            return Objects.GetEnumerator();
        }
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)Objects).GetEnumerator();
        }

        #endregion

        #region IList<AsDesignObjectDrawn> Members

        public int IndexOf(AsDesignObjectDrawn item)
        {
            return Objects.IndexOf(item);
        }

        public void RemoveAt(int index)
        {
            Objects.RemoveAt(index);
        }

        public AsDesignObjectDrawn this[int index]
        {
            get
            {
                return Objects[index];
            }
            set
            {
                Objects[index] = value;
            }
        }

        public void Add(AsDesignObjectDrawn item)
        {
            Objects.Add(item);
            // Stamped after insertion. Changing PanelType later does not update objects already in
            // the layer.
            item.Panel = PanelType;
        }

        public void Insert(int index, AsDesignObjectDrawn item)
        {
            // Places the item without touching its Panel, unlike Add.
            Objects.Insert(index, item);
        }

        public void Clear()
        {
            Objects.Clear();
        }

        public bool Contains(AsDesignObjectDrawn item)
        {
            return Objects.Contains(item);
        }

        public int Count
        {
            get { return Objects.Count; }
        }

        public bool Remove(AsDesignObjectDrawn item)
        {
            return Objects.Remove(item);
        }

        #endregion
    }
}
