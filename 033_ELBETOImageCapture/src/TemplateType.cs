using System;
using VCOMWrapper;

namespace ELBETO.ImageCapture
    {
    public enum TemplateType
        {
        ANSI378 = 0,
        ISO_IEC_19794_2 = 1,
        Layered_ANSI = 2,
        ISO = ISO_IEC_19794_2
        }

    /// <summary>
    /// Enum to match the datatype from VCOMWrapper
    /// </summary>
    enum V100_TEMPLATE_MODE : byte
        {
        /// <summary>
        /// Byte values must match VCOMWrapper's template mode numbering. They differ from
        /// TemplateType: ANSI 378 is 0 there and 1 here.
        /// </summary>
        TEMPLATE_NONE = 0,
        TEMPLATE_ANSI_378 = 1,
        TEMPLATE_ISO_NORMAL = 2,
        TEMPLATE_PROP = 3
        }
    }
