using System.Text;
using ELBETO.AsureID.License;
using Xunit;

namespace AsureID.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void KeyEncoderDecodesWhatItEncodes()
        {
            string text = "Pässword 1234 <Settings/>";
            string encoded = KeyEncoder.Encode(text);
            Assert.NotEqual(text, encoded);
            Assert.Equal(text, KeyEncoder.Decode(encoded));
            Assert.Equal(text, ELBETO.QuantrakServerUtility.KeyEncoder.Decode(encoded));

            byte[] template = Encoding.UTF8.GetBytes("<CardTemplate Name=\"Visitor\"/>");
            byte[] encodedTemplate = KeyEncoder.Encode(template);
            Assert.NotEqual(template, encodedTemplate);
            Assert.Equal(template, KeyEncoder.Decode(encodedTemplate));
        }
    }
}
