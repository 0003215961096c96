/*
 * Provides the encoder configuration records for one engine, checks whether an engine ID and
 * create-message pair is already stored, makes new records, and exposes two settings.
 */
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
	public interface IEncoderConfigDataManager
	{
		List<IEncoderConfig> GetEncoderConfigEntriesForEngineID(string engineID);

		bool DuplicateEntryExists(string engineID, string snmpCreate);

		IEncoderConfig CreateEncoderConfigDataRecord();

		bool DynamicKeyAndCreditLoadingDisabled { get; }

        int LowCredentialCreditWarningThreshold { get; }
	}
}
