/*
 * Exposes driver-level settings as properties: a credential signature, a reader type, and the pre-
 * and post-keystroke strings of credentials 1 to 3. Keystroke property IDs use the same packing as
 * field object IDs. Each one is decoded back to a credential and keystroke kind to reach that
 * credential's data buffer. Every write is checked by VerifyValue first. The range members
 * describe the allowed values: 0 to 65535 for the signature, a fixed reader-type list, and key
 * codes matching the driver's current reader type.
 */
using ELBETO.iDirector;
using ELBETO.iDirector.Driver;
using System;

namespace NorvoLio
{
    internal class FmtProperty : IDrvProperty, IDrvValueRange
    {
        private RFIDAppDriver m_driver;
        private PropertyID m_id;

        public static bool IsKeyStroke(uint id) { return id > 10; }

        /// <summary>
        /// Decodes like FieldObj.ParseID but also reports whether the result names a pre- or
        /// post-keystroke string of credential 1, 2 or 3; the out values are set even when it
        /// returns false.
        /// </summary>
        internal static bool ParseID(uint id, out CredentialID iCred, out KeyStrokesID iKSs)
        {
            FieldObj.ParseID(id, out iCred, out iKSs);
            return ((iCred >= CredentialID.Credential1 && iCred <= CredentialID.Credential3) && (iKSs == KeyStrokesID.PreKeyStrokes || iKSs == KeyStrokesID.PostKeyStrokes));
        }
        internal static uint MakeID(CredentialID iCred, KeyStrokesID iKSs)
        {
            return FieldObj.MakeID(iCred, iKSs);
        }

        public FmtProperty(RFIDAppDriver drv, ushort id)
        {
            // IDs 0 to 2 are accepted unchecked; larger IDs must decode to a valid credential
            // keystroke property or construction fails.
            if (id > 2)
            {
                if (!ParseID(id, out _, out _))
                    throw new DirExceptionPropertyNotFound();
            }

            m_driver = drv;
            m_id = (PropertyID)id;
        }

        public Type ValueType
        {
            get
            {
                if (m_id == PropertyID.CredSig)
                    return typeof(ushort);
                return typeof(string);
            }
        }

        public bool Readable
        {
            get
            {
                // The signature is write-only, and the getter throws for it.
                return !(m_id == PropertyID.CredSig);
            }
        }

        public bool Writable { get { return true; } }

        private RFIDData Data { get { return m_driver.mData; } }
        private RFIDDataBuffer DataBuf
        {
            get
            {
                // Decodes m_id on every access, so the buffer always follows this property's own
                // credential.
                ParseID((uint)m_id, out CredentialID iCred, out KeyStrokesID iKSs);
                return Data.GetDataBuf(iCred);
            }
        }

        public object Value
        {
            get
            {
                if (m_id == PropertyID.CredSig)
                    throw new DirExceptionAccessDenied();
                if (m_id == PropertyID.ReaderType)
                    return m_driver.ConfigType;

                ParseID((uint)m_id, out CredentialID iCred, out KeyStrokesID iKSs);
                var buf = Data.GetDataBuf(iCred);
                return iKSs == KeyStrokesID.PreKeyStrokes ? buf.PreKeyStrokesString : buf.PostKeyStrokesString;
            }
            set
            {
                if (!VerifyValue(value))
                    throw new DirExceptionInvalidPropertyValue();

                if (m_id == PropertyID.CredSig)
                {
                    // VerifyValue accepts anything Convert.ToUInt16 can convert, and the same
                    // conversion is used here.
                    m_driver.CredentialSignature = Convert.ToUInt16(value);
                    return;
                }
                if (m_id == PropertyID.ReaderType)
                {
                    // A reader type change goes through the driver's configuration call rather
                    // than a stored field.
                    m_driver.DoConfig(Convert.ToString(value), null);
                    return;
                }
                // The remaining IDs are keystroke properties; any kind other than PreKeyStrokes
                // writes the post-keystroke string.
                ParseID((uint)m_id, out CredentialID iCred, out KeyStrokesID iKSs);
                if (iKSs == KeyStrokesID.PreKeyStrokes)
                    Data.GetDataBuf(iCred).PreKeyStrokesString = (string)value;
                else
                    Data.GetDataBuf(iCred).PostKeyStrokesString = (string)value;
            }
        }

        public bool VerifyValue(object value)
        {
            // Any exception, such as a failed cast of a non-string keystroke value, is turned into
            // false.
            try
            {
                if (m_id == PropertyID.ReaderType)
                {
                    var config_type = Convert.ToString(value);
                    // The value must match one of the driver's supported configuration types,
                    // compared with DirHelper.EqualString.
                    return Array.Exists(m_driver.SupportedConfigTypes, a => { return DirHelper.EqualString(a, config_type); });
                }
                if (m_id == PropertyID.CredSig)
                {
                    // For example, 70000 or "abc" fail the conversion and return false, while "12"
                    // passes.
                    try { Convert.ToUInt16(value); return true; }
                    catch { return false; }
                }
                if (IsKeyStroke((uint)m_id))
                {
                    if (string.IsNullOrEmpty((string)value)) return true;    // skip check for clearing
                    return DataBuf.VerifyKeyStrokes((string)value);
                }
                // Other IDs accept any value.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public DataRangeMode RangeMode
        {
            get
            {
                if (m_id == PropertyID.CredSig)
                    return DataRangeMode.MinMax;
                if (m_id == PropertyID.ReaderType)
                    return DataRangeMode.ListSingle;
                // Keystroke properties use an extendable list; the real check for them is the
                // buffer's VerifyKeyStrokes.
                return DataRangeMode.ListExtendable;
            }
        }
        public object[] ListRange
        {
            get
            {
                if (m_id == PropertyID.CredSig)
                    return null;
                if (m_id == PropertyID.ReaderType)
                    return new string[] { ReaderType.USB.ToString(), ReaderType.RS232.ToString() };
                // Key codes follow the driver's current reader type: USB codes for USB, RS232
                // codes otherwise.
                return (m_driver.RdrType == ReaderType.USB) ? KeyStroke.EnumKeyCodeUSB() : KeyStroke.EnumKeyCodeRS232();
            }
        }
        public object MinValue
        {
            get
            {
                // Only the signature has bounds, the full ushort range, while other properties
                // return null.
                return m_id == PropertyID.CredSig ? (object)(ushort)0 : null;
            }
        }
        public object MaxValue
        {
            get
            {
                return m_id == PropertyID.CredSig ? (object)ushort.MaxValue : null;
            }
        }
    }
}
