/*
 * Reads key configuration XML, loads the keys it lists onto smart card encoders, records them
 * through a key manager, and applies key revocation lists. Each Configuration element names a
 * target engine ID. The matching encoder is found by opening a dispatcher on each available reader
 * and comparing its SAM's engine ID. LoadKeysFromFile derives a configuration name from the file
 * name and hands the stream to LoadKeysFromStream. That method sends each key's SNMP create
 * message through LoadKeyToEncoder and saves a known-key record for it. Progress goes out through
 * KeyLoadedEvent, and results and failures go to the shared log.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using QuaroFen.Smartcard.Reader.Artemis;
using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;
using QuaroFen.Smartcard;

namespace ELBETO.UniversalProgrammer.Base
{
	public class KeyLoader
	{
		/// <summary>
		/// Progress payload. KeysComplete and TotalKeys are the counts passed to OnKeyLoadedEvent,
		/// and ElbetoKeyInfo is null in the final event of a revocation load.
		/// </summary>
		public class KeyLoadedEventArgs : EventArgs
		{
			public int KeysComplete { get; set; }
			public int TotalKeys { get; set; }
			public IKnownKey ElbetoKeyInfo { get; set; }
			public KeyLoadResult LoadResult { get; set; }

			public KeyLoadedEventArgs(IKnownKey elbetoKeyInfo, KeyLoadResult loadResult, int keysComplete, int totalKeys)
			{
				ElbetoKeyInfo = elbetoKeyInfo;
				LoadResult = loadResult;
				KeysComplete = keysComplete;
				TotalKeys = totalKeys;
			}
		}

		/// <summary>
		/// Outcome for one key. LoadKeyToEncoder yields only Success, NonKeyEntry, GeneralError,
		/// KeyRevokedError and KeyStoreFullError, while KeySkipped and KeyRevokedSuccecssfully are
		/// reported by the loaders themselves.
		/// </summary>
		public enum KeyLoadResult
		{
			Success,
			NonKeyEntry,
			GeneralError,
			KeyRevokedSuccecssfully,
			KeyRevokedError,
			KeyStoreFullError,
			EncoderNotPresent,
			KeySkipped
		}

		public class InvalidKeyFileException : Exception
		{
			public InvalidKeyFileException() : base("The file does not appear to be a valid.") { }
		}

		/// <summary>
		/// Thrown by LoadKeyRevocationList when no reader's SAM reports the file's DeviceID; that
		/// method's own catch turns it into a logged false return, so it does not reach the caller.
		/// </summary>
		public class EncoderEngineIdNotFoundException : Exception
		{
			public string ExpectedEngineId { get; set; }

			public EncoderEngineIdNotFoundException(string ExpectedId) : base(string.Format("Unable to locate encoder with Engine ID {0}.", ExpectedId)) 
			{
				ExpectedEngineId = ExpectedId;
			}
		}

		public event EventHandler<KeyLoadedEventArgs> KeyLoadedEvent;

		/// <summary>
		/// Reader used when keys are only recorded, not uploaded; its SAM supplies the engine ID
		/// stored with each key.
		/// </summary>
		protected string _readerName = null;

		public string ReaderName { get => _readerName; }
		/// <summary>
		/// May be null; then LoadKeysFromStream builds no keys, and LoadKeyRevocationList still
		/// sends revocation messages but deletes no database records.
		/// </summary>
		public IKeyManager KeyManager { get; private set; }

		public KeyLoader(IKeyManager keyManager, string ReaderName)
		{
			KeyManager = keyManager;
			_readerName = ReaderName;
		}

		/// <summary>
		/// Returns false when a Configuration has no TargetDevice, or when any key hit a general
		/// error or a full key store. The out counts start at zero and keep whatever was counted
		/// before an early return. currentlyLoadedOids only matters when uploadKeyToEncoder is
		/// false.
		/// </summary>
		public bool LoadKeysFromStream(Stream stream, string configName, bool uploadKeyToEncoder, System.Collections.Generic.List<string> currentlyLoadedOids, out int numRevokedKeys, out int totalKeyLoadedForAllEncoders)
		{
			bool errorsEncountered = false;
			bool fullKeyStoreEncountered = false;
			var progressCount = 0;
			// Readers are listed once and reused for every configuration's engine ID lookup.
			var availableReaders = UEReaderManager.GetAvailableReaders();

			numRevokedKeys = 0;
			totalKeyLoadedForAllEncoders = 0;

			var xmlDoc = new XmlDocument();

			xmlDoc.Load(stream);

			var settings = xmlDoc.SelectNodes("/Artemis/Configuration");

			foreach (XmlNode configuration in settings)
			{
				var xmlTargetDeviceNodes = configuration.SelectNodes("TargetDevice");

				// quick test to see if the file is formatted right
				if (xmlTargetDeviceNodes.Count == 0)
				{
					return false;
				}

				// progressCount restarts for each configuration, while numRevokedKeys and
				// totalKeyLoadedForAllEncoders accumulate over the whole document.
				progressCount = 0;

				bool encoderFound = false;

				var targetEncoderName = this.ReaderName;
				var strTargetDeviceID = xmlTargetDeviceNodes[0].Attributes["DeviceID"].Value;

				var configItemNodes = configuration.SelectNodes("Item");

				// find the first device with the Engine ID that we are looking for
				if (uploadKeyToEncoder)
				{
					// Upload mode uses the first reader whose SAM reports the file's DeviceID. If
					// none matches, encoderFound stays false and keys are only saved, marked as
					// not loaded.
					targetEncoderName = LocateEncoderWithEngineID(strTargetDeviceID, availableReaders);
					encoderFound = targetEncoderName != null;
				}
				else
				{
					// Record-only mode replaces the file's DeviceID with the engine ID of the SAM
					// in ReaderName, so keys are stored under the attached encoder; with no SAM,
					// the file's value stays.
					using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(targetEncoderName))
					{
						using (ArtemisSam sam = dispatcher.GetArtemisSam())
						{
							if (sam != null)
							{
								strTargetDeviceID = ((SamWithSnmpSupport)sam).ChipSpecificEngineId;
							}
						}
					}
				}

				// pre-filter the nodes into groups
				List<XmlNode> keyNodes = new List<XmlNode>(configItemNodes.Count / 2);
				List<XmlNode> deleteNodes = new List<XmlNode>(configItemNodes.Count / 2);
				// Items whose Type is Key, or that have no Type, become keys; DeleteOperation
				// items are kept for matching, and any other Type is dropped.
				foreach (XmlNode configItem in configItemNodes)
				{
					if (configItem.Attributes["Type"] != null)
					{
						if (configItem.Attributes["Type"].Value == "Key")
						{
							keyNodes.Add(configItem);
						}
						else if (configItem.Attributes["Type"].Value == "DeleteOperation")
						{
							deleteNodes.Add(configItem);
						}
					}
					else
					{
						// NOTE: for backwards compatibility with old key files
						keyNodes.Add(configItem);
					}
				}

				List<IKnownKey> knownKeys = new List<IKnownKey>(keyNodes.Count);
				if (KeyManager != null)
				{
					foreach (XmlNode keyNode in keyNodes)
					{
						// In record-only mode with an OID list, a key is skipped unless its Oid is
						// in the list or its KeyID contains the
						// KeyIdentifier.NdefMediaTypeIdentifier text. Uploads and a null list take
						// every key.
						if (uploadKeyToEncoder == false && currentlyLoadedOids != null
							&& currentlyLoadedOids.Contains(keyNode.Attributes["Oid"].Value) == false
							&& (keyNode.Attributes["KeyID"] == null || keyNode.Attributes["KeyID"].Value.Contains(KeyIdentifier.NdefMediaTypeIdentifier.ToString()) == false))
						{
							continue;
						}

						IKnownKey knownKey = KeyManager.CreateKnownKey();

						if (keyNode.Attributes["Type"] != null)
							knownKey.Type = keyNode.Attributes["Type"].Value;
						// The engine ID is the one resolved above, which is not necessarily the
						// file's DeviceID.
						knownKey.EngineID = strTargetDeviceID;
						knownKey.OID = keyNode.Attributes["Oid"].Value;
						knownKey.Configuration = configName;
						knownKey.DisplayName = keyNode.Attributes["DisplayName"].Value;
						knownKey.Value = keyNode.Attributes["Value"].Value;
						// Provisional flag: true in record-only mode, and in upload mode only if
						// an encoder was found. The upload result overwrites it below.
						knownKey.IsLoadedOnEncoder = encoderFound || (uploadKeyToEncoder == false);

						if (keyNode.Attributes["KeyID"] != null)
							knownKey.KeyID = keyNode.Attributes["KeyID"].Value;

						// Set to an empty string when no matching delete operation exists.
						knownKey.DeleteKeySnmpMessage = FindDeleteKeySnmpMessage(knownKey.OID, deleteNodes);
						if (keyNode.Attributes["SNMP"] != null)
							knownKey.CreateKeySnmpMessage = keyNode.Attributes["SNMP"].Value;

						knownKeys.Add(knownKey);
					}
				}

				foreach (IKnownKey knownKey in knownKeys)
				{
					if (uploadKeyToEncoder && encoderFound)
					{
						//
						// load the keys into the encoder
						//
						KeyLoadResult result = LoadKeyToEncoder(targetEncoderName, knownKey);

						// A revoked key is counted but produces no event and is not saved.
						if (result == KeyLoadResult.KeyRevokedError)
						{
							numRevokedKeys++;
							continue;
						}

						// A NonKeyEntry has no SNMP create message, yet it counts as loaded, just
						// like a success.
						knownKey.IsLoadedOnEncoder = (result == KeyLoadResult.Success || result == KeyLoadResult.NonKeyEntry);

						switch (result)
						{
							case KeyLoadResult.Success:
							case KeyLoadResult.NonKeyEntry:
								progressCount++;
								totalKeyLoadedForAllEncoders++;
								break;

							case KeyLoadResult.GeneralError:
								Logging.Instance.LogEvent(this, TraceEventType.Information, "A general error occurred when loading key \"{0}\" with OID: {1}.  See log file for details.", knownKey.DisplayName, knownKey.OID);
								errorsEncountered = true;
								break;

							case KeyLoadResult.KeyStoreFullError:
								Logging.Instance.LogEvent(this, TraceEventType.Information, "Failed to load key \"{0}\" with OID: {1}.  Key store is full.", knownKey.DisplayName, knownKey.OID);
								fullKeyStoreEncountered = true;
								break;
						}

						// keyOf is successes plus revoked keys, so failed keys do not advance it,
						// and TotalKeys counts key items before filtering. Example: with 4 items
						// where the second is revoked and the fourth fails, the events read 1, 3
						// and 3 of 4.
						OnKeyLoadedEvent(knownKey, result, progressCount + numRevokedKeys, keyNodes.Count);
						// A full key store ends this configuration before the key is saved. Keys
						// after it are neither loaded nor saved, but later configurations still
						// run.
						if (fullKeyStoreEncountered)
						{
							// stop here
							break;
						}
					}
					else if (uploadKeyToEncoder == false)
					{
						// we are not going to the actually upload the key to the encoder, but we still want to save it in our database
						// so that it will be marked as loaded...
						progressCount++;
						totalKeyLoadedForAllEncoders++;
						OnKeyLoadedEvent(knownKey, KeyLoadResult.KeySkipped, progressCount + numRevokedKeys, keyNodes.Count);
					}

					// Reached for loaded, failed and record-only keys, and also when an upload
					// found no encoder.
					knownKey.Save();
				}
			}

			// An error in any configuration makes the whole call return false, even though keys
			// that loaded stay saved.
			if (errorsEncountered || fullKeyStoreEncountered)
			{
				Logging.Instance.LogEvent(this, TraceEventType.Information, "Loaded {0} Keys.", totalKeyLoadedForAllEncoders);
				return false;
			}

			Logging.Instance.LogEvent(this, TraceEventType.Information, "Successfully Loaded {0} Keys.", totalKeyLoadedForAllEncoders);
			return true;
		}

		/// <summary>
		/// The configuration name is the second-to-last non-empty dot-separated part of the file
		/// name, e.g. site.keys.xml gives keys, so the name needs at least two parts. Keys are
		/// always uploaded, with no OID filter.
		/// </summary>
		public bool LoadKeysFromFile(string fileName, out int numRevokedKeys, out int totalKeyLoaded)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			string[] fNameParts = fileInfo.Name.Split(new Char[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries);
			string configurationName = fNameParts[fNameParts.Length - 2];

			Logging.Instance.LogEvent(this, TraceEventType.Information, "Loading Keys from file {0}", fileName);

			using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
			{
				return LoadKeysFromStream(fs, configurationName, true, null, out numRevokedKeys, out totalKeyLoaded);
			}
		}

		/// <summary>
		/// Sends the key's SNMP create message through the SAM of the named reader and maps encoder
		/// errors to results. A key without a create message is reported as NonKeyEntry without
		/// contacting the encoder.
		/// </summary>
		public KeyLoadResult LoadKeyToEncoder(string targetEncoderName, IKnownKey kk)
		{
			if (string.IsNullOrEmpty(kk.CreateKeySnmpMessage) == false)
			{
				try
				{
					using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(targetEncoderName))
					{
						using (ArtemisSam sam = dispatcher.GetArtemisSam())
						{
							((SamWithSnmpSupport)sam).ExchangeSnmpMessage(kk.CreateKeySnmpMessage);
							return KeyLoadResult.Success;
						}
					}
				}
				catch (ArtemisMessageException ame)
				{
					// Revoked and out-of-memory errors are logged at Information level, naming the
					// key by display name or, if that is null, by OID. Other errors are logged as
					// exceptions.
					if (ame.ErrorCode == ErrorCode.EnumType.Key_Already_Revoked)
					{
						Logging.Instance.LogEvent(this, TraceEventType.Information, "Key \"{0}\" has been revoked and cannot be reloaded.", kk.DisplayName == null ? kk.OID : kk.DisplayName);
						return KeyLoadResult.KeyRevokedError;
					}
					else if (ame.ErrorCode == ErrorCode.EnumType.Not_Enough_Memory)
					{
						Logging.Instance.LogEvent(this, TraceEventType.Information, "Key \"{0}\" could not be loaded, because the key store on the encoder is full.", kk.DisplayName == null ? kk.OID : kk.DisplayName);
						return KeyLoadResult.KeyStoreFullError;
					}
					else
					{
						Logging.Instance.LogException(this, TraceEventType.Error, ame);
						return KeyLoadResult.GeneralError;
					}
				}
				catch (Exception e)
				{
					Logging.Instance.LogException(this, TraceEventType.Error, e);
					return KeyLoadResult.GeneralError;
				}
			}

			//
			// in the case that we tried to load a non-key entry, we still consider this a "success".
			// This could be an OID/Value pair.
			//
			return KeyLoadResult.NonKeyEntry;
		}

		/// <summary>
		/// Returns the SNMP text of the first DeleteOperation item whose Oid attribute is the fixed
		/// value 03000303 and whose Value equals the key's OID, or an empty string if none does.
		/// </summary>
		private string FindDeleteKeySnmpMessage(string keyOID, List<XmlNode> snmpDeleteNodes)
		{
			foreach (XmlNode delOp in snmpDeleteNodes)
			{
				if( delOp.Attributes["Oid"].Value == "03000303" && 
					delOp.Attributes["Type"] != null &&
					delOp.Attributes["Type"].Value == "DeleteOperation" && 
					delOp.Attributes["Value"].Value == keyOID)
				{
					return delOp.Attributes["SNMP"].Value;
				}
			}

			return "";
		}

		/// <summary>
		/// Any failure, including a missing encoder, is logged and returns false. A Configuration
		/// without TargetDevice returns false without the final completion event, and revocations
		/// already sent for earlier configurations stay done.
		/// </summary>
		public bool LoadKeyRevocationList(string FileName)
		{
			try
			{
				Logging.Instance.LogEvent(this, TraceEventType.Information, "Loading Key Revocation List from file {0}", FileName);

				var availableReaders = UEReaderManager.GetAvailableReaders();
				var xmlDoc = new XmlDocument();
				xmlDoc.Load(FileName);

				var revokeSettings = xmlDoc.SelectNodes("/Artemis/Configuration");
				foreach (XmlNode configuration in revokeSettings)
				{
					var xmlTargetDeviceNodes = configuration.SelectNodes("TargetDevice");

					// quick test to see if the file is formatted right
					if (xmlTargetDeviceNodes.Count == 0)
					{
						return false;
					}

					var strTargetDeviceID = xmlTargetDeviceNodes[0].Attributes["DeviceID"].Value;
					var configItemNodes = configuration.SelectNodes("Item");

					// find the first either matching the Engine ID that we are looking for
					string targetEncoderName = LocateEncoderWithEngineID(strTargetDeviceID, availableReaders);
					if (targetEncoderName == null)
					{
						throw new EncoderEngineIdNotFoundException(strTargetDeviceID);
					}
					else
					{
						// One dispatcher and SAM stay open for all items of the configuration.
						using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(targetEncoderName))
						{
							using (ArtemisSam sam = dispatcher.GetArtemisSam())
							{
								int progressCount = 0;

								foreach (XmlNode configItem in configItemNodes)
								{
									if (configItem.Attributes["DisplayName"] != null)
									{
										// Only items whose DisplayName is REVOKED OIDS, in any
										// letter case, are acted on. Their SNMP message goes to
										// the encoder, and their Value lists the OIDs to drop from
										// the database.
										if (configItem.Attributes["DisplayName"].Value.ToUpper() == "REVOKED OIDS")
										{
											string snmpMessage = configItem.Attributes["SNMP"].Value;
											if (string.IsNullOrEmpty(snmpMessage) == false)
												((SamWithSnmpSupport)sam).ExchangeSnmpMessage(snmpMessage);

											if (KeyManager != null)
											{
												// A single known-key object is reused: each parsed
												// OID is set on it in turn, and its database record
												// is deleted.
												IKnownKey kk = KeyManager.CreateKnownKey();
												string strTempOid = null;
												string strOids = configItem.Attributes["Value"].Value;
												while ((strTempOid = ParseNextOidFromValue(ref strOids)) != null)
												{
													kk.EngineID = strTargetDeviceID;
													kk.OID = strTempOid;
													kk.DeleteRevokedElbetoKeyFromDatabase();
												}
												// Arguments are evaluated left to right, so the
												// first item reports 1 of 2 and the second 2 of 3;
												// the total always runs one ahead. The key passed
												// carries the last parsed OID.
												OnKeyLoadedEvent(kk, KeyLoadResult.KeyRevokedSuccecssfully, ++progressCount, progressCount + 1);
											}
										}
									}
								}
							}
						}
					}
				}
				// A completion event with a null key. Handlers must accept a null ElbetoKeyInfo.
				OnKeyLoadedEvent(null, KeyLoadResult.KeyRevokedSuccecssfully, 1, 1);
				Logging.Instance.LogEvent(this, TraceEventType.Information, "Successfully Loaded Key Revocation List.");
				return true;
			}
			catch (Exception e)
			{
				Logging.Instance.LogException(this, TraceEventType.Error, e);
				return false;
			}
		}

		/// <summary>
		/// Opens a dispatcher on each reader in list order and returns the first whose SAM's engine
		/// ID equals the target, or null. Readers without a SAM are passed over.
		/// </summary>
		private string LocateEncoderWithEngineID(string strTargetDeviceID, List<string> allAvailableEncoders)
		{
			foreach (string readerName in allAvailableEncoders)
			{
				using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(readerName))
				{
					using (ArtemisSam sam = dispatcher.GetArtemisSam())
					{
						if (sam != null && strTargetDeviceID == ((SamWithSnmpSupport)sam).ChipSpecificEngineId)
						{
							return readerName;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Takes one OID from a string of length-prefixed hex entries and removes it from the
		/// string. Each entry is two hex digits giving the OID length in bytes, then twice that
		/// many hex characters. Example: 0312345602ABCD yields 123456 and leaves 02ABCD, then ABCD
		/// and leaves an empty string, then null. A short or truncated remainder also returns null.
		/// </summary>
		private string ParseNextOidFromValue(ref string oidLenPairsInHex)
		{
			if (oidLenPairsInHex.Length < 2) // must be at least 2 characters for each key
			{
				return null;
			}
			else
			{
				int oidLen = int.Parse( oidLenPairsInHex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber );
				int oidCharLen = oidLen * 2;

				if( oidLenPairsInHex.Length >= (2 + oidCharLen) )
				{
					string nextOid = oidLenPairsInHex.Substring(2, oidCharLen);
					oidLenPairsInHex = oidLenPairsInHex.Substring(2 + oidCharLen);
					return nextOid;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Raises KeyLoadedEvent synchronously on the calling thread; with no subscribers, nothing
		/// happens.
		/// </summary>
		public void OnKeyLoadedEvent(IKnownKey knownKey, KeyLoadResult result, int keyOf, int TotalKeys)
		{
			if (KeyLoadedEvent != null)
				KeyLoadedEvent(this, new KeyLoadedEventArgs(knownKey, result, keyOf, TotalKeys));
		}
	}
}
