/*
 * Abstract base for drawn shapes. It exposes line style, line width and rounded-corner size from
 * the underlying shape template, and edits them through a properties dialog. ShowProperties copies
 * the object's settings into a ShapePropertiesControl and shows it in a modal PropertiesDialog.
 * Values are written back only when the dialog returns OK, and subclasses choose which controls
 * appear and the caption.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;


namespace ELBETO.AsureID.CardDesign.Control
{
	public abstract class AsDesignObjectShape : AsDesignObjectDrawn
	{
		#region Public Properties

		public DashStyle LineStyle
		{
			// Line style and corner size cast TemplateObject to TemplateObjectShape, while line
			// width is stored as the visual template's FrameWidth.
			get { return (TemplateObject as TemplateObjectShape).LineStyle; }
			set { (TemplateObject as TemplateObjectShape).LineStyle = value; }
		}
		public uint LineWidth
		{
			get { return this.TemplateObjectVisual.FrameWidth; }
			set { this.TemplateObjectVisual.FrameWidth = value; }
		}
		public Size RoundedCornerSize
		{
			get { return (TemplateObject as TemplateObjectShape).CornerSize; }
			set { (TemplateObject as TemplateObjectShape).CornerSize = value; }
		}

		#endregion //Public Properties

		#region Constructor

		public AsDesignObjectShape(AsCardSideControl cs, ITemplateObject visualObject)
			:base(cs, visualObject)
		{
		}

		#endregion //Constructor

		#region ShowProperties

		/// <summary>
		/// Shows the properties.
		/// </summary>
		/// <param name="addingObject">if set to <c>true</c> [adding object].</param>
		/// <param name="showSizeControls">if set to <c>true</c> [show size controls].</param>
		/// <param name="allowTransparentStroke">if set to <c>true</c> [allow transparent stroke].</param>
		/// <param name="showRoundedCornerControls">Whether rounded corner controls shoud be shown.</param>
		/// <returns>true iff OK was pressed</returns>
		internal bool ShowProperties(bool addingObject, bool showSizeControls, bool allowTransparentStroke, bool showRoundedCornerControls, string dialogCaption)
		{
			// The data source manager is passed both to the constructor and to the property set
			// below.
			ShapePropertiesControl pc = new ShapePropertiesControl(this.m_csContainer.DataSourceManager);
			pc.RoundedCornerControlVisible = showRoundedCornerControls;
			using (PropertiesDialog volatileDialog = new PropertiesDialog(pc))
			{
				volatileDialog.Text = dialogCaption;
				pc.DataSourceManager = this.m_csContainer.DataSourceManager;
				pc.SizeControlsEnabled = showSizeControls;
				pc.ConditionExpression = this.DisplayCondition;
				pc.FieldVisibility = this.Visibility;
				pc.ViewGraphicsUnit = m_csContainer.GridSpaceUnits;
				pc.Position = this.Coordinates;
				pc.Panel = this.Panel;
				pc.LineColor = this.FrameColor;
				pc.FillColor = this.FillColor;
				pc.LineWidth = this.LineWidth;
				pc.LineStyle = this.LineStyle;
				pc.RoundedCornerSize = this.RoundedCornerSize;
				pc.AllowTransparentStrokeColor = allowTransparentStroke;

				// Cancel leaves the object unchanged and returns false; the using block disposes
				// the dialog either way.
				if (volatileDialog.ShowDialog() == DialogResult.OK)
				{
					this.DisplayCondition = pc.ConditionExpression;
					this.Visibility = pc.FieldVisibility;
					// Goes through the overridable Coordinates setter; for a polyline this only
					// moves the line and ignores the size.
					this.Coordinates = pc.Position;
					// A panel change goes through AssignToPanel with the container rather than
					// through a property.
					this.AssignToPanel(this.m_csContainer, pc.Panel);
					this.FrameColor = pc.LineColor;
					this.FillColor = pc.FillColor;
					// The control's line width is cast to uint for storage.
					this.LineWidth = (uint)pc.LineWidth;
					this.LineStyle = pc.LineStyle;
					this.RoundedCornerSize = pc.RoundedCornerSize;
					return (true);
				}
			}
			return (false);
		}

		#endregion //ShowProperties
	}
}
