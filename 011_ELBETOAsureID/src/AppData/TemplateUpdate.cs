using System;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// Brings the stored templates to the current format after a database update: each one is
    /// opened through the template model and saved again. A template that fails is logged and
    /// left as it was.
    /// </summary>
    public class TemplateUpdate
    {
        public void UpdateTemplates()
        {
            foreach (AppData.Template template in DA.Template.GetList())
            {
                try
                {
                    CardTemplate.Open(template.Name).Save();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(typeof(TemplateUpdate), System.Diagnostics.TraceEventType.Error, ex);
                }
            }
        }
    }
}
