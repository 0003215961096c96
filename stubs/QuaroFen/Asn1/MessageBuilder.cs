// Stand-in for the encoder SDK's message builder (QuaroFen.Asn1.Messaging.Artemis.Support): routes
// and encodes a payload as hex text and decodes it back (XML inside, not the device's ASN.1).
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using QuaroFen.Asn1.Messaging.Artemis;

namespace QuaroFen.Asn1.Messaging.Artemis.Support
{
    public class MessageBuilder
    {
        private NodeID.EnumType _source;
        private NodeID.EnumType _destination;
        private NodeID.EnumType _reply;

        public static MessageBuilder Create()
        {
            return new MessageBuilder();
        }

        public MessageBuilder WithRoute(NodeID.EnumType source, NodeID.EnumType destination, NodeID.EnumType reply)
        {
            _source = source;
            _destination = destination;
            _reply = reply;
            return this;
        }

        /// <summary>
        /// Three route bytes, then the payload; all as hex.
        /// </summary>
        public string Build<T>(T payload)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(((byte)_source).ToString("X2")).Append(((byte)_destination).ToString("X2")).Append(((byte)_reply).ToString("X2"));
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, payload);
                sb.Append(Util.ByteArrayToHexString(Encoding.UTF8.GetBytes(writer.ToString())));
            }
            return sb.ToString();
        }

        public T Decode<T>(string message)
        {
            byte[] bytes = Util.HexStringToByteArray(message.Substring(6));
            using (StringReader reader = new StringReader(Encoding.UTF8.GetString(bytes)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static T GetEnumFromTag<T>(byte tag)
        {
            return (T)Enum.ToObject(typeof(T), tag);
        }
    }
}
