using ELBETO.AsureID.Core;

namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// WCad Biometrics data
    /// </summary>
    public class AFieldBiometricsInfo : AFieldBinaryInfo
    {      
    }
    /// <summary>
    /// WCad FingerPrint Data
    /// </summary>
    public class AFieldFingerPrintInfo : AFieldBiometricsInfo
    {
    }
    /// <summary>
    /// WCad Chip Data
    /// </summary>
    public class AFieldChipInfo : AFieldInfo
    {
    }
}
