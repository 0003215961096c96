/*
 * Finds, creates and counts SAM login records. Records can be looked up by engine and user, listed
 * by encoder or by user, or listed for unlock; user and password pairs are checked by
 * ValidateUser.
 */
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.Base
{
	public interface ISamAuthManager
	{
		bool ValidateUser(string username, string pwd);
		
		ISamAuthEntry CreateNewSamAuthEntry(string engineID, string username);

		ISamAuthEntry GetByEngineIdAndUserName(string engineID, string username);

		List<ISamAuthEntry> ListAll();

		List<ISamAuthEntry> ListByEncoder(string EncoderID);

		List<ISamAuthEntry> ListUnlockUsers(string EncoderID);

		List<ISamAuthEntry> ListByUser(string UserName);
		
		void DirtyEncoder(string EncoderID);

		int Count();

		void DeleteAll();
	}
}
