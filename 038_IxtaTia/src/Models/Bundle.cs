/*
 * Read-only wrapper exposing the display name, id and upgrade code of a parsed XmlBundle.
 */
namespace IxtaTia.Models
{
    public class Bundle
    {
        private XmlBundle _bundleXml;
        public Bundle(XmlBundle bundleXml)
        {
            _bundleXml = bundleXml;
        }

        public string Name => _bundleXml.DisplayName;
        public string Id => _bundleXml.Id;
        public string UpgradeCode => _bundleXml.UpgradeCode;
    }
}
