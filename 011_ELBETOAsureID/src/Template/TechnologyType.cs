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
    cKMiniEncoding = 0x00000100
  }
}
