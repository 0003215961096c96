/*
 * Defines the base for card-design objects. Each instance wraps a template object that holds its
 * real geometry and data, and takes a number from a static counter when it is constructed.
 * Subclasses supply a template object when none is passed, and provide the properties dialog and
 * cloning. PropertiesInfo carries the field types a properties dialog may offer. Coordinates reads
 * and writes straight through to the wrapped template object, and Dispose hands that object back
 * to the card and drops the reference.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    internal class PropertiesInfo : IPropertiesInfo
    {
        /// <summary>
        /// Starts with an empty list so callers can read AllowableFieldTypes without a null check.
        /// </summary>
        internal PropertiesInfo()
        {
            AllowableFieldTypes = new List<ELBETO.AsureID.Template.DataField.DataFieldType>(0);
        }
        internal PropertiesInfo(List<ELBETO.AsureID.Template.DataField.DataFieldType> allowableFieldTypes) 
        {
            // Keeps the caller's list reference, so later changes to that list show through here.
            AllowableFieldTypes = allowableFieldTypes;
        }
        /// <summary>
        /// Builds a fresh instance on every read, so a caller that adds to its list does not change
        /// what other callers get.
        /// </summary>
        internal static PropertiesInfo Default 
        {
            get{return new PropertiesInfo();} 
        }
        internal List<ELBETO.AsureID.Template.DataField.DataFieldType> AllowableFieldTypes;
    }

    public abstract class AsDesignObject
    {
        /// <summary>
        /// Shared by every subclass and post-incremented in the constructor, so ids run 1, 2, 3 in
        /// creation order across all design objects.
        /// </summary>
        private static uint GuidCounter = 1;

        uint m_guid;
        /// <summary>
        /// Overall bounding rect that uniquely identifies this object for SelectMultipleAsDesignObject class.
        /// </summary>
        [Browsable(false)]
        internal Rectangle BoundingRect { get { return m_rectBoundingRect; } }

        /// <summary>
        /// Bounding rect of the visual image (does not extend when the object is selected).
        /// SelectMultipleAsDesignObject class instead handles the combination of these.
        /// </summary>
        protected Rectangle m_rectBoundingRect;
        protected ITemplateObject m_TemplateObject;

        /// <summary>
        /// Called from the base constructor when no template object is given. It therefore runs
        /// before the subclass constructor body and must not depend on fields that body sets.
        /// </summary>
        protected abstract ITemplateObject CreateTemplateObject();

        public AsDesignObject(ITemplateObject templateObject)
        {
            m_guid = GuidCounter++;

            if (templateObject == null)
            {
                m_TemplateObject = CreateTemplateObject();
            }
            else
            {
                m_TemplateObject = templateObject;
            }
        }

        public static bool CreateImmediate()
        {
            return false;
        }

        internal virtual bool AddImmediate()
        {
            return false;
        }

        internal abstract bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false);
        internal abstract object Clone();

        /// <summary>
        /// Gets a unique id representing this object
        /// </summary>
        public uint Guid
        {
            get { return m_guid; }
            internal set { m_guid = value; }
        }

        /// <summary>
        /// Held in design units
        /// </summary>
        public virtual Rectangle Coordinates
        {
            get
            {
                return m_TemplateObject.BoundingRect;
            }
            set
            {
                // Writes only when the rectangle differs, and sets Position before Size.
                if (m_TemplateObject.BoundingRect != value)
                {
                    m_TemplateObject.Position = value.Location;
                    m_TemplateObject.Size = value.Size;
                }
            }
        }

        public ITemplateObject TemplateObject
        {
            get { return m_TemplateObject; }
        }


        public void Dispose(ICard card, bool disposeDataField)
        {
            if (m_TemplateObject != null)
            {
                m_TemplateObject.Dispose(card, disposeDataField);
                // Cleared after disposal so a second call does nothing; TemplateObject returns
                // null from then on.
                m_TemplateObject = null;
            }
        }
    }
}
