/*
 * Delegate for ITemplateObject.PropertiesChanged, with the sender typed as ITemplateObject.
 */
namespace ELBETO.AsureID.Template
{
	public delegate void PropertiesChangedEventHandler(ITemplateObject sender, PropertiesChangedEventArgs e);
}
