/*
 * Five distinct install outcomes, 0 to 4. The last three names reuse those values, so they compare
 * equal to them.
 */
using System.Xml.Serialization;

namespace ELBETO.UniversalProgrammer.Base
{
	public enum PluginInstallResult
	{
		Success = 0,
		UnkownError = 1,
		DirExistsError = 2,
		ConfigFileMissingError = 3,
		NoSameHiveFileDefined = 4,
		ConfigMissingFile = ConfigFileMissingError,
		ConfigMissingRevokedKeyFile = NoSameHiveFileDefined,
		FileAlreadyExists = DirExistsError,
	}
}
