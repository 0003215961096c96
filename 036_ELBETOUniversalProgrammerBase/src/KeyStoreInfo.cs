/*
 * Plain holder for a key store's entry and memory counts.
 */
namespace ELBETO.UniversalProgrammer.Base
{
	public class KeyStoreInfo
	{
		public long MaxNumberOfEntries;
		public long FreeEntries;
		public long AllocatedMemory;
		public long FreeMemory;

		public KeyStoreInfo()
		{
		}
	}
}
