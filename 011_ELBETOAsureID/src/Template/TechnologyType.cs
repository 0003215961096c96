using System;
namespace ELBETO.AsureID.Template
{
    /// <summary>
	/// Types of technologies supported by the AsureID application.
	/// </summary>
  [Flags]
  public enum TechnologyType : uint
  {
    /// <summary>       
    /// Undefined technology type
    /// 000000000000000000000000000000
    /// </summary>
    None = 0,
    /// <summary>
    /// iCLASS technology
    /// 000000000000000000000000000001
    /// </summary>
    iCLASS = 0x00000001,

		/// <summary>
		/// MIFARE technology
		/// 000000000000000000000000000010
		/// </summary>
    MIFARE = 0x00000002,

		/// <summary>
		/// Prox Cards technology
		/// 000000000000000000000000000100
		/// </summary>
		Prox = 0x00000004,

		/// <summary>
		/// Contact Smart Cards technology
    /// 000000000000000000000000001000
		/// </summary>
    ContactSmartCard = 0x00000008,

		/// <summary>
		/// Crescendo technology
    /// 000000000000000000000000010000
		/// </summary>
    CRESCENDO = 0x00000010,

		/// <summary>
		/// Magnetic stripe technology
    /// 000000000000000000000000100000
		/// </summary>
    Magstripe = 0x00000020,

		/// <summary>
		/// Command line encoding technology
    /// 000000000000000000000001000000
		/// </summary>
    CommandLineEncoding = 0x00000040,

		/// <summary>
		/// iCLASS SE Technology
    /// 000000000000000000000010000000
		/// </summary>
    iClassSeEncoding = 0x00000080,

		/// <summary>
		/// cKMini encoding technology
    /// 000000000000000000000100000000
		/// </summary>
    cKMiniEncoding = 0x00000100,

    /// <summary>The printer's own encoding modules.</summary>
    Cp1000 = 0x00000200,
    Sipass = 0x00000400,
    Contactless = 0x00000800,
    Imony = 0x00001000,
    UniversalProgrammer = 0x00002000,
    MiFareSe = 0x00004000,
    ElbetoProximity = 0x00008000,

    // Names callers use for the technologies above.
    iClass = iCLASS,
    MiFare = MIFARE,
    Mifare = MIFARE,
    Prox_LF125 = Prox,
    Contact = ContactSmartCard,
    MagStripe = Magstripe,
    Magnetic = Magstripe,
    Command = CommandLineEncoding,
    CommandLine = CommandLineEncoding,
    IclassSe = iClassSeEncoding,
    ElbetoIClassSeActive = iClassSeEncoding,
    IseSeActive = iClassSeEncoding,
    MiniSe = cKMiniEncoding
  }
}
