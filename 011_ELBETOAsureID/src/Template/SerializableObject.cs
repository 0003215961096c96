/*
 * The common abstract base for template objects stored in XML. The XmlInclude list names every
 * concrete type XmlSerializer should accept wherever a SerializableObject is declared, such as
 * inside TemplateObjectCollection. A derived type missing from the list cannot be written or read
 * in those places.
 */
using System;
using System.Xml.Serialization;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	[Serializable]
	[XmlInclude(typeof(TemplateObjectCompoundField))]
	[XmlInclude(typeof(TemplateObjectBarcode))]
	[XmlInclude(typeof(AsVisualObjectEllipse))]
	[XmlInclude(typeof(TemplateObjectImage))]
	[XmlInclude(typeof(TemplateObjectPolyline))]
	[XmlInclude(typeof(TemplateObjectLine))]
	[XmlInclude(typeof(TemplateObjectRectangle))]
	[XmlInclude(typeof(TemplateObjectShape))]
	[XmlInclude(typeof(TemplateObjectText))]
	[XmlInclude(typeof(TemplateObjectBackground))]
	[XmlInclude(typeof(TemplateIDirectorTechnology))]
	[XmlInclude(typeof(TemplateCommandLineTechnology))]
	[XmlInclude(typeof(TemplateIseTechnology))]
	[XmlInclude(typeof(TemplateObjectMagstripe))]
	[XmlInclude(typeof(TemplateMiniTechnology))]
	public abstract class SerializableObject
	{
		protected SerializableObject()
		{
		}
	}
}
