/*
 * Reads and writes password-protected documents held in a structured-storage container. Encryption
 * runs the caller's save action into a memory buffer and encrypts it into the encrypted-package
 * stream. It also writes the data-space descriptor streams, and writes the encryption-info stream
 * last. Decryption reads the optional version and data-space map streams to find the protected
 * content path, reads the crypto version from the encryption-info stream, and dispatches to a
 * standard or agile path that unlocks a session with the password and gives the caller's load
 * action a decrypted stream. The nested classes each read or write one binary record through
 * BinaryReader and BinaryWriter, using length-prefixed strings from CryptoUtilities; password and
 * algorithm errors are raised through caller-supplied delegates.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Infragistics.Documents.Core.StructuredStorage;

namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// http://msdn.microsoft.com/en-us/library/gg264767.aspx
	/// </summary>
	internal static class OleDataSpaces
	{
		#region Constants

		/// <summary>
		/// Names written into, or looked up in, the container. The paths with backslashes name
		/// nested storages, the same separator that GetTransformReferenceFullPath and
		/// GetProtectedContentPath use when they build paths.
		/// </summary>
		private const string MicrosoftContainerDataSpacesFeatureName = "Microsoft.Container.DataSpaces";
		private const string MicrosoftContainerEncryptionTransformId = "{FF9A3F03-56EF-4613-BDD5-5A41C1D07246}";
		private const string MicrosoftContainerEncryptionTransformName = "Microsoft.Container.EncryptionTransform";
		private const string DataSpaceMapFileName = "\u0006DataSpaces\\DataSpaceMap";
		private const string DataSpaceInfoDirectoryName = "\u0006DataSpaces\\DataSpaceInfo\\";
		private const string StrongEncryptionTransformDirectoryName = "StrongEncryptionTransform";
		private const string TransformInfoDirectoryName = "\u0006DataSpaces\\TransformInfo";
		private const string VersionFileName = "\u0006DataSpaces\\Version";
		private const string EncryptionInfoFileName = "EncryptionInfo";
		private const string EncryptedPackageFileName = "EncryptedPackage";
		private const string PrimaryFileName = "\x6Primary";
		private const string StrongEncryptionDataSpaceFileName = "StrongEncryptionDataSpace";

		#endregion Constants

		#region Static Methods

		/// <summary>
		/// Dispatches on the mode. A mode other than Standard or Agile returns null instead of a
		/// work item, so callers must allow for a null result.
		/// </summary>
		public static WorkItem Encrypt(Stream stream, OleDataSpacesEncryptionMode encryptionMode, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction)
		{
			switch (encryptionMode)
			{
				case OleDataSpacesEncryptionMode.Standard:
					return EncryptStandard(stream, passwordUnicode, savePackageAction);

				case OleDataSpacesEncryptionMode.Agile:
					return EncryptAgile(stream, passwordUnicode, savePackageAction);
			}

			return null;
		}

		/// <summary>
		/// Both the encryption-info and encrypted-package streams must exist at the root; either
		/// one alone counts as not encrypted.
		/// </summary>
		public static bool IsEncrypted(StructuredStorageManager manager)
		{
			return manager.GetFileStream(EncryptionInfoFileName) != null && manager.GetFileStream(EncryptedPackageFileName) != null;
		}

		/// <summary>
		/// Completes with true only after a package was decrypted and handed to loadPackageAction.
		/// On a false result the stream is rewound to where it was, so the caller can go on to read
		/// it as an ordinary document.
		/// </summary>
		public static WorkItem<bool> TryDecrypt(Stream stream,
			Func<byte[]> getPasswordUnicode, 
			Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction,
			Action throwInvalidPasswordException,
			Action throwEncryptionAlgorithmNotSupportedException)
		{
			// Input that is not structured storage is not an error: the result is false and the
			// stream is left as it was.
			if (!StructuredStorageManager.IsStructuredStorageStream(stream))
				return WorkItem.FromResult(false);

			// Saved so the false branch of the final continuation can restore it.
			long originalPosition = stream.Position;

			return Async.Using(new StructuredStorageManager(stream, true), 
				manager =>
				{
					// The version stream is optional; when present it is parsed and the result is
					// discarded.
					using (Stream versionStream = manager.GetFileStream(VersionFileName))
					{
						if (versionStream != null)
						{
							using (BinaryReader reader = new BinaryReader(versionStream))
								DataSpaceVersionsInfo.Read(reader);
						}
					}

					DataSpaceDefinition dataSpaceDefinition;
					string protectedContentPath;
					ReadDataSpaceFiles(manager, out protectedContentPath, out dataSpaceDefinition);

					// With no map stream, no map entry or no reference components, the default
					// package stream name is used.
					if (protectedContentPath == null)
						protectedContentPath = EncryptedPackageFileName;

					return Async.Using(manager.GetFileStream(EncryptionInfoFileName), 
						encryptionInfoStream =>
						{
							// A missing encryption-info stream makes this step return null instead
							// of a work item.
							if (encryptionInfoStream != null)
							{
								return Async.Using(new BinaryReader(encryptionInfoStream), 
									reader =>
									{
										CryptoVersion encryptionVersion = CryptoVersion.Read(reader);
										// The password is asked for only after the encryption-info
										// stream has been found and its version read; a null
										// password is reported through the invalid-password
										// delegate.
										byte[] passwordUnicode = getPasswordUnicode();
										if (passwordUnicode == null)
											throwInvalidPasswordException();

										// Parses the transform info that the data-space definition
										// points to; it returns null when the definition, its
										// first reference or the referenced stream is absent.
										ReadPrimary(manager, encryptionVersion, dataSpaceDefinition);

										// The standard path receives the reader and the agile path
										// the raw stream; both are positioned just past the
										// version that was read above. Extensible and unknown
										// versions go to the unsupported-algorithm delegate.
										if (encryptionVersion.IsStandard)
										{
											return TryDecryptStandard(passwordUnicode, manager, reader, protectedContentPath, loadPackageAction, throwInvalidPasswordException, throwEncryptionAlgorithmNotSupportedException);
										}
										else if (encryptionVersion.IsExtensible)
										{
											throwEncryptionAlgorithmNotSupportedException();
										}
										else if (encryptionVersion.IsAgile)
										{
											return TryDecryptAgile(passwordUnicode, manager, encryptionInfoStream, protectedContentPath, loadPackageAction,
												throwInvalidPasswordException, throwEncryptionAlgorithmNotSupportedException);
										}
										else
										{
											throwEncryptionAlgorithmNotSupportedException();
										}

										return null;
									});
							}

							return null;
						});
				})
				.Then(t =>
				{
					// A false result means the protected content was missing or failed its
					// integrity check.
					if (t.GetResult())
						return true;

					stream.Position = originalPosition;
					return false;
				});
		}

		#region Encrypt

		/// <summary>
		/// The parameters are fixed: AES with 128-bit blocks and keys in CBC mode, SHA-1, 16-byte
		/// salts, and a spin count of 100000 for deriving the key from the password. The same
		/// cipher and hash settings are used for the package and for the password key encryptor.
		/// </summary>
		private static WorkItem EncryptAgile(Stream stream, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction)
		{
			CipherConfig cipherConfig = new CipherConfig { BlockBits = 128, KeyBits = 128, Mode = "ChainingModeCBC", Name = "AES" };
			HashConfig hashConfig = new HashConfig { HashBits = 160, Name = "SHA1" };
			int keyDataSaltSize = 16;
			int spinCount = 100000;
			var session = new AgileEncryptionSession(new AgileEncryptionConfig
			{
				CipherConfig = cipherConfig,
				HashConfig = hashConfig,
				PasswordKeyEncryptorConfig = new PasswordKeyEncryptorConfig
				{
					CipherConfig = cipherConfig,
					HashConfig = hashConfig,
					SaltSize = keyDataSaltSize,
					SpinCount = spinCount,
				},
				SaltSize = keyDataSaltSize,
			});

			session.SetPassword(passwordUnicode);

			// The order is data-space streams, then the package (encrypted into memory, copied,
			// then integrity-checked), and the encryption-info stream last, after the integrity
			// check has run on the finished package.
			return Async.Using(new StructuredStorageManager(stream, false), manager =>
					{
						WriteDataSpaceFiles(manager);

						// savePackageAction writes plaintext into the session's wrapping stream,
						// which writes into ms. The copy runs only after the using scope around
						// that wrapping stream has ended.
						return Async.Using(manager.AddFile(EncryptedPackageFileName), encryptedPackage =>
									 Async.Using(new MemoryStream(), ms => 
										 Async.Using<Stream>(session.GetEncryptedStream(ms), savePackageAction)
											.Then(() => 
											{
												// Writing left ms at its end, so it must be rewound
												// or CopyTo would copy nothing.
												ms.Position = 0;
												ms.CopyTo(encryptedPackage);
											}))
									 .Then(() => { session.AddIntegrityCheck(encryptedPackage); }))
							.Then(() =>
							{
								using (Stream encryptionInfoStream = manager.AddFile(EncryptionInfoFileName))
								{
									// The version record comes before the session data, matching
									// the order TryDecrypt reads it in.
									CryptoVersion.Agile.Write(encryptionInfoStream);

									session.WriteToStream(encryptionInfoStream);
								}
							});
					});
		}

		/// <summary>
		/// Buffers the whole package in memory, pads it with zero bytes to a whole number of cipher
		/// blocks, and encrypts it in place. It then writes an 8-byte unpadded length followed by
		/// the ciphertext. For example, 1000 bytes with a 16-byte block gets 8 zero bytes, so 1008
		/// bytes are encrypted and the prefix holds 1000.
		/// </summary>
		private static WorkItem EncryptStandard(Stream stream, byte[] passwordUnicode, Func<Stream, WorkItem> savePackageAction)
		{
			return Async.Using(new StructuredStorageManager(stream, false), manager =>
						{
							WriteDataSpaceFiles(manager);

							StandardEncryptionSession session = StandardEncryptionSession.Create(passwordUnicode);

							return Async.Using(manager.AddFile(EncryptedPackageFileName), encryptedPackage =>
									 Async.Using(new MemoryStream(), ms =>
											 savePackageAction(ms)
												.Then(() =>
												{
													// The length is captured before padding so the
													// reader can trim the zero bytes after decrypting.
													long length = ms.Length;
													var encryptor = session.CreateEncryptor();
													while (ms.Length % encryptor.InputBlockSize != 0)
													{
														ms.WriteByte(0);
													}

													// GetBuffer returns the backing array, which can be
													// longer than Length; only the first ms.Length bytes
													// are transformed and written.
													byte[] bytes = ms.GetBuffer();
													CryptoUtilities.TransformInPlace(encryptor, bytes, 0, (int)ms.Length);
													// TryDecryptStandard reads this prefix back with
													// ReadUInt64.
													byte[] lengthBytes = BitConverter.GetBytes((ulong)length);
													encryptedPackage.Write(lengthBytes, 0, lengthBytes.Length);
													encryptedPackage.Write(bytes, 0, (int)ms.Length);
												})))
							.Then(() =>
							{
								using (Stream encryptionInfoStream = manager.AddFile(EncryptionInfoFileName))
								using (BinaryWriter writer = new BinaryWriter(encryptionInfoStream))
								{
									CryptoVersion.Standard.Write(writer);

									session.WriteToStream(writer);
								}
							});
						});
		}

		#endregion Encrypt

		/// <summary>
		/// Rejects counts that cannot fit in the bytes left, before an array of that size is
		/// allocated. For example, with 20 bytes left and a minimum item size of 4, at most 5 items
		/// pass and a count of 6 throws InvalidDataException. minimumItemSize must be positive.
		/// </summary>
		private static void VerifyItemCount(BinaryReader reader, uint count, int minimumItemSize)
		{
			Stream stream = reader.BaseStream;
			long remaining = stream.Length - stream.Position;
			if (remaining < 0 || count > remaining / minimumItemSize)
				throw new InvalidDataException();
		}

		/// <summary>
		/// Builds TransformInfo\&lt;reference&gt;\Primary from the constants; for the reference
		/// StrongEncryptionTransform this is the path that WriteDataSpaceFiles creates.
		/// </summary>
		private static string GetTransformReferenceFullPath(string transformReference)
		{
			return string.Format("{0}\\{1}\\{2}", TransformInfoDirectoryName, transformReference, PrimaryFileName);
		}

		/// <summary>
		/// Only the first map entry is used. Both outputs stay null when the map is absent or
		/// empty, and the definition is null when the stream its entry names is absent.
		/// </summary>
		private static void ReadDataSpaceFiles(
			StructuredStorageManager manager,
			out string protectedContentPath,
			out DataSpaceDefinition dataSpaceDefinition)
		{
			protectedContentPath = null;
			dataSpaceDefinition = null;

			DataSpaceMap dataSpaceMap = ReadDataSpaceMapStream(manager);

			if (dataSpaceMap == null)
				return;

			if (dataSpaceMap.MapEntries.Length == 0)
				return;

			DataSpaceMapEntry dataSpaceMapEntry = dataSpaceMap.MapEntries[0];

			protectedContentPath = dataSpaceMapEntry.GetProtectedContentPath();

			dataSpaceDefinition = ReadDataSpaceStream(manager, dataSpaceMapEntry.DataSpaceFullName);
		}

		/// <summary>
		/// Returns null only when the stream is absent; parse errors propagate to the caller.
		/// </summary>
		private static DataSpaceMap ReadDataSpaceMapStream(StructuredStorageManager manager)
		{
			using (Stream stream = manager.GetFileStream(DataSpaceMapFileName))
			{
				if (stream == null)
					return null;

				try
				{
					using (BinaryReader reader = new BinaryReader(stream))
						return DataSpaceMap.Read(reader);
				}
				finally
				{
				}
			}
		}

		/// <summary>
		/// Same pattern as ReadDataSpaceMapStream, for the data-space stream named by a map entry.
		/// </summary>
		private static DataSpaceDefinition ReadDataSpaceStream(StructuredStorageManager manager, string dataSpaceName)
		{
			using (Stream stream = manager.GetFileStream(dataSpaceName))
			{
				if (stream == null)
					return null;

				try
				{
					using (BinaryReader reader = new BinaryReader(stream))
						return DataSpaceDefinition.Read(reader);
				}
				finally
				{
				}
			}
		}

		/// <summary>
		/// Tries several layouts of the transform info, which differ in whether an extensibility
		/// header and a license string are present. It accepts the first parse that ends exactly at
		/// the end of the stream. Parse exceptions are swallowed; when no layout matches, the last
		/// result that parsed, or null, is returned.
		/// </summary>
		private static EncryptionTransformInfo ReadPrimary(StructuredStorageManager manager, CryptoVersion encryptionVersion, DataSpaceDefinition dataSpaceDefinition)
		{
			if (dataSpaceDefinition == null)
				return null;

			if (dataSpaceDefinition.TransformReferences.Length == 0)
				return null;

			string transformReferenceFullPath = GetTransformReferenceFullPath(dataSpaceDefinition.TransformReferences[0]);

			using (Stream stream = manager.GetFileStream(transformReferenceFullPath))
			{
				if (stream == null)
					return null;

				using (BinaryReader reader = new BinaryReader(stream))
				{
					EncryptionTransformInfo result = null;
					// Major version 3 tries the layout without both optional parts first, and
					// other versions try the layout with both parts first.
					if (encryptionVersion.VMajor == 3)
					{
						try
						{
							result = ReadPrimaryHelper(reader, false, false);
							if (stream.Position == stream.Length)
								return result;
						}
						catch { }

						try
						{
							result = ReadPrimaryHelper(reader, true, true);
							if (stream.Position == stream.Length)
								return result;
						}
						catch { }
					}
					else
					{
						try
						{
							result = ReadPrimaryHelper(reader, true, true);
							if (stream.Position == stream.Length)
								return result;
						}
						catch { }

						try
						{
							result = ReadPrimaryHelper(reader, false, false);
							if (stream.Position == stream.Length)
								return result;
						}
						catch { }
					}

					// Note sometimes some bytes are missing from the end of the file.
					try
					{
						result = ReadPrimaryHelper(reader, true, false);
						if (stream.Position == stream.Length)
							return result;
					}
					catch { }

					try
					{
						result = ReadPrimaryHelper(reader, false, true);
						if (stream.Position == stream.Length)
							return result;
					}
					catch { }

					return result;
				}
			}
		}

		/// <summary>
		/// Both records are read from the same reader in sequence, so the flags decide where the
		/// encryption transform info begins.
		/// </summary>
		private static EncryptionTransformInfo ReadPrimaryHelper(BinaryReader reader, bool readExtensibilityHeader, bool readXrMLLicenseS)
		{
			IRMDSTransformInfo transformInfo = IRMDSTransformInfo.Read(reader, readExtensibilityHeader, readXrMLLicenseS);
			return EncryptionTransformInfo.Read(reader, transformInfo);
		}

		/// <summary>
		/// The session is loaded from the encryption-info stream just past its version. A
		/// DocumentEncryptedException is rethrown, and an InvalidOperationException is turned into
		/// the unsupported-algorithm delegate. After unlocking, the protected content must pass the
		/// integrity check before it is decrypted through the session and loaded.
		/// </summary>
		private static WorkItem<bool> TryDecryptAgile(byte[] passwordUnicode,
			StructuredStorageManager manager,
			Stream encryptionInfoStream,
			string protectedContentPath,
			Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction,
			Action throwInvalidPasswordException,
			Action throwEncryptionAlgorithmNotSupportedException)
		{
			// Declared outside the lambdas because the first lambda assigns it and the
			// continuation uses it.
			AgileEncryptionSession session = null;

			return Async.Try<DocumentEncryptedException, InvalidOperationException>(() =>
			{
				session = AgileEncryptionSession.LoadFromStream(encryptionInfoStream);

				if (!session.UnlockWithPassword(passwordUnicode))
					throwInvalidPasswordException();

				return null;
			}, e => { throw e; },
			e =>
			{
				throwEncryptionAlgorithmNotSupportedException();
			}).Then(() =>
			{
				return Async.Using(manager.GetFileStream(protectedContentPath), protectedContentStream =>
				{
					// A missing content stream or a failed integrity check returns false instead
					// of throwing, so TryDecrypt rewinds the input.
					if (protectedContentStream == null)
						return WorkItem.FromResult(false);

					if (!session.DoIntegrityCheck(protectedContentStream))
						return WorkItem.FromResult(false);

					return loadPackageAction(session.GetEncryptedStream(protectedContentStream), OleDataSpacesEncryptionMode.Agile)
					  .Then(() => true);
				});
			});
		}

		private static WorkItem<bool> TryDecryptStandard(byte[] passwordUnicode,
			StructuredStorageManager manager,
			BinaryReader encryptionInfoStreamReader,
			string protectedContentPath,
			Func<Stream, OleDataSpacesEncryptionMode, WorkItem> loadPackageAction,
			Action throwInvalidPasswordException,
			Action throwEncryptionAlgorithmNotSupportedException)
		{
			// The reader is already past the version record, which is where the session data
			// begins.
			StandardEncryptionSession session = StandardEncryptionSession.LoadFromStream(encryptionInfoStreamReader);

			// The unlock call gets the unsupported-algorithm delegate so it can report algorithms
			// it cannot handle.
			if (!session.UnlockWithPassword(passwordUnicode, throwEncryptionAlgorithmNotSupportedException))
				throwInvalidPasswordException();

			return Async.Using(manager.GetFileStream(protectedContentPath), protectedContentStream =>
			{
				if (protectedContentStream == null)
					return WorkItem.FromResult(false);

				return Async.Using(new BinaryReader(protectedContentStream), reader =>
				{
					// This is the unpadded length written by EncryptStandard; everything after it
					// is ciphertext.
					ulong packageLength = reader.ReadUInt64();
					byte[] encryptedBytes = reader.ReadBytes((int)(protectedContentStream.Length - protectedContentStream.Position));

					// A length larger than the ciphertext cannot be valid, so it is rejected
					// before the array is allocated.
					if (packageLength > (ulong)encryptedBytes.Length)
						throw new InvalidDataException();

					byte[] lengthBytes = new byte[(int)packageLength];

					var decryptor = session.CreateDecryptor();

					// All of the ciphertext is decrypted in one call, in place.
					decryptor.TransformBlock(encryptedBytes, 0, encryptedBytes.Length, encryptedBytes, 0);

					// Only packageLength bytes are kept, which drops the padding. For example,
					// 1008 decrypted bytes with a length of 1000 lose the final 8 zero bytes.
					Buffer.BlockCopy(encryptedBytes, 0, lengthBytes, 0, lengthBytes.Length);

					MemoryStream memoryStream = new MemoryStream(lengthBytes);

					return Async.Using(memoryStream, m =>
						loadPackageAction(m, OleDataSpacesEncryptionMode.Standard)
							.Then(() => true));
				});
			});
		}

		/// <summary>
		/// Writes four streams: the version, the map, the data-space definition under
		/// DataSpaceInfo, and the transform's primary stream. The map entry ties
		/// StrongEncryptionDataSpace to the EncryptedPackage stream, and the definition references
		/// StrongEncryptionTransform, which locates the primary stream.
		/// </summary>
		private static void WriteDataSpaceFiles(StructuredStorageManager manager)
		{
			DataSpaceVersionsInfo versions = new DataSpaceVersionsInfo(MicrosoftContainerDataSpacesFeatureName, CryptoVersion.Version1_0, CryptoVersion.Version1_0, CryptoVersion.Version1_0);
			DataSpaceMapEntry mapEntry = new DataSpaceMapEntry(
				StrongEncryptionDataSpaceFileName,
				new DataSpaceReferenceComponent(EncryptedPackageFileName, DataSpaceReferenceComponentType.Stream));
			DataSpaceMap dataSpaceMap = new DataSpaceMap(mapEntry);
			DataSpaceDefinition dataSpaceDefinition = new DataSpaceDefinition(StrongEncryptionTransformDirectoryName);
			IRMDSTransformInfo irmdsTransformInfo = new IRMDSTransformInfo(
				new TransformInfoHeader(
					1,
					MicrosoftContainerEncryptionTransformId,
					MicrosoftContainerEncryptionTransformName,
					CryptoVersion.Version1_0,
					CryptoVersion.Version1_0,
					CryptoVersion.Version1_0),
				new ExtensibilityHeader(0),
				null);
			// A null name makes EncryptionTransformInfo.Write skip the block size and cipher mode
			// fields.
			EncryptionTransformInfo encryptionTransformInfo = new EncryptionTransformInfo(null, 0, 0);

			using (Stream stream = manager.AddFile(VersionFileName))
			using (BinaryWriter writer = new BinaryWriter(stream))
				versions.Write(writer);

			using (Stream stream = manager.AddFile(DataSpaceMapFileName))
			using (BinaryWriter writer = new BinaryWriter(stream))
				dataSpaceMap.Write(writer);

			using (Stream stream = manager.AddFile(mapEntry.DataSpaceFullName))
			using (BinaryWriter writer = new BinaryWriter(stream))
				dataSpaceDefinition.Write(writer);

			string transformReferenceFullPath = GetTransformReferenceFullPath(dataSpaceDefinition.TransformReferences[0]);

			using (Stream stream = manager.AddFile(transformReferenceFullPath))
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				irmdsTransformInfo.Write(writer);
				encryptionTransformInfo.Write(writer);
			}
		}

		#endregion Static Methods

		#region Nested Classes

		#region DataSpaceDefinition

		/// <summary>
		/// Lists the transform references of one data space. Its record is a header length, a
		/// count, and then one length-prefixed Unicode string per reference.
		/// </summary>
		private class DataSpaceDefinition
		{
			#region Constants

			private const uint HeaderLength = 8;

			#endregion

			#region Constructors

			public DataSpaceDefinition(params string[] transformReferences)
			{
				this.TransformReferences = transformReferences;
			}

			#endregion Constructors

			#region Properties
			#region Public

			public readonly string[] TransformReferences;

			#endregion Public

			#endregion Properties

			#region Methods
			#region Static

			public static DataSpaceDefinition Read(BinaryReader reader)
			{
				uint headerLength = reader.ReadUInt32();
				uint transformReferenceCount = reader.ReadUInt32();

				// A header longer than 8 bytes has its extra bytes skipped; for example, a header
				// length of 12 skips 4 bytes before the references.
				if (headerLength != HeaderLength)
					reader.BaseStream.Seek(headerLength - HeaderLength, SeekOrigin.Current);

				// Each reference needs at least its 4-byte length prefix.
				VerifyItemCount(reader, transformReferenceCount, 4);

				string[] transformReferences = new string[transformReferenceCount];
				for (int i = 0; i < transformReferenceCount; i++)
				{
					transformReferences[i] = CryptoUtilities.ReadUnicodeLpP4(reader);
				}

				return new DataSpaceDefinition(transformReferences);
			}

			#endregion Static

			#region Public

			public void Write(BinaryWriter writer)
			{
				writer.Write(HeaderLength);
				writer.Write((uint)TransformReferences.Length);
				for (int i = 0; i < TransformReferences.Length; i++)
				{
					CryptoUtilities.WriteUnicodeLpP4(TransformReferences[i], writer);
				}
			}

			#endregion Public

			#endregion Methods
		}

		#endregion DataSpaceDefinition

		#region DataSpaceMap

		/// <summary>
		/// The header length of 8 covers the length and count fields that Write emits.
		/// </summary>
		private class DataSpaceMap
		{
			#region Constants

			private const uint HeaderLength = 8;

			#endregion Constants

			#region Constructors

			public DataSpaceMap(params DataSpaceMapEntry[] mapEntries)
			{
				this.MapEntries = mapEntries;
			}

			#endregion Constructors

			#region Properties
			#region Public

			public readonly DataSpaceMapEntry[] MapEntries;

			#endregion Public

			#endregion Properties
			#region Methods
			#region Static

			public static DataSpaceMap Read(BinaryReader reader)
			{
				uint headerLength = reader.ReadUInt32();
				uint entryCount = reader.ReadUInt32();

				// Extra header bytes are skipped the same way as in DataSpaceDefinition.Read.
				if (headerLength != HeaderLength)
					reader.BaseStream.Seek(headerLength - HeaderLength, SeekOrigin.Current);

				VerifyItemCount(reader, entryCount, 4);

				var entries = new DataSpaceMapEntry[entryCount];
				for (int i = 0; i < entryCount; i++)
				{
					entries[i] = DataSpaceMapEntry.Read(reader);
				}

				return new DataSpaceMap(entries);
			}

			#endregion Static
			#region Public

			public void Write(BinaryWriter writer)
			{
				writer.Write(HeaderLength);
				writer.Write((uint)MapEntries.Length);

				for (int i = 0; i < MapEntries.Length; i++)
				{
					MapEntries[i].Write(writer);
				}
			}

			#endregion Public
			#endregion Methods
		}

		#endregion DataSpaceMap

		#region DataSpaceMapEntry
		/// <summary>
		/// Maps a data space name to the path of the content it protects, given as reference
		/// components.
		/// </summary>
		private class DataSpaceMapEntry
		{
			#region Constructors

			public DataSpaceMapEntry(string dataSpaceName, params DataSpaceReferenceComponent[] referenceComponents)
			{
				this.DataSpaceName = dataSpaceName;
				this.ReferenceComponents = referenceComponents;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly string DataSpaceName;
			public readonly DataSpaceReferenceComponent[] ReferenceComponents;

			/// <summary>
			/// For example, StrongEncryptionDataSpace resolves to that name inside the
			/// DataSpaceInfo storage, which is where WriteDataSpaceFiles writes the definition.
			/// </summary>
			public string DataSpaceFullName
			{
				get { return DataSpaceInfoDirectoryName + DataSpaceName; }
			}

			#endregion Public
			#endregion Properties

			#region Methods
			#region Static
			/// <summary>
			/// The length field is skipped and is not checked against the bytes that are actually
			/// read.
			/// </summary>
			public static DataSpaceMapEntry Read(BinaryReader reader)
			{
				reader.ReadUInt32(); // Length

				uint referenceComponentCount = reader.ReadUInt32();

				VerifyItemCount(reader, referenceComponentCount, 4);

				DataSpaceReferenceComponent[] referenceComponents = new DataSpaceReferenceComponent[referenceComponentCount];
				for (int i = 0; i < referenceComponentCount; i++)
				{
					referenceComponents[i] = DataSpaceReferenceComponent.Read(reader);
				}

				string dataSpaceName = CryptoUtilities.ReadUnicodeLpP4(reader);

				return new DataSpaceMapEntry(dataSpaceName, referenceComponents);
			}

			#endregion Static
			#region Public

			/// <summary>
			/// Joins the component names with backslashes, ignoring their types: ["A", "B"] gives
			/// "A\B" and a single "EncryptedPackage" gives "EncryptedPackage". With no components
			/// it returns null, and TryDecrypt then uses the default name.
			/// </summary>
			public string GetProtectedContentPath()
			{
				if (ReferenceComponents.Length == 0)
					return null;

				StringBuilder builder = new StringBuilder();

				// Note: add all but one items to the path
				for (int i = 0; i < ReferenceComponents.Length - 1; i++)
				{
					builder.Append(ReferenceComponents[i].ReferenceComponent);
					builder.Append('\\');
				}

				// Note: final item
				builder.Append(ReferenceComponents[ReferenceComponents.Length - 1].ReferenceComponent);

				return builder.ToString();
			}

			/// <summary>
			/// Writes a placeholder length, writes the body, then seeks back to patch in the real
			/// length and returns to the end. The length counts from the start of the length field
			/// itself, so the stream must be seekable.
			/// </summary>
			public void Write(BinaryWriter writer)
			{
				long lengthOffset = writer.BaseStream.Position;
				writer.Write((uint)0);
				writer.Write((uint)ReferenceComponents.Length);

				for (int i = 0; i < ReferenceComponents.Length; i++)
				{
					ReferenceComponents[i].Write(writer);
				}

				CryptoUtilities.WriteUnicodeLpP4(DataSpaceName, writer);

				long pos = writer.BaseStream.Position;
				uint length = (uint)(pos - lengthOffset);

				writer.BaseStream.Position = lengthOffset;
				writer.Write(length);
				writer.BaseStream.Position = pos;
			}

			#endregion Public
			#endregion Methods
		}

		#endregion DataSpaceMapEntry

		#region DataSpaceReferenceComponent

		private class DataSpaceReferenceComponent
		{
			#region Constructors

			public DataSpaceReferenceComponent(string referenceComponent, DataSpaceReferenceComponentType type)
			{
				this.ReferenceComponent = referenceComponent;
				this.Type = type;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly string ReferenceComponent;
			public readonly DataSpaceReferenceComponentType Type;

			#endregion Public
			#endregion Properties

			#region Methods
			#region Static

			/// <summary>
			/// A component is a 4-byte type followed by a length-prefixed Unicode name; the type is
			/// cast to the enum as read.
			/// </summary>
			public static DataSpaceReferenceComponent Read(BinaryReader reader)
			{
				uint type = reader.ReadUInt32();

				string referenceComponent = CryptoUtilities.ReadUnicodeLpP4(reader);

				return new DataSpaceReferenceComponent(referenceComponent, (DataSpaceReferenceComponentType)type);
			}

			#endregion Static

			#region Internal

			internal void Write(BinaryWriter writer)
			{
				writer.Write((uint)Type);
				CryptoUtilities.WriteUnicodeLpP4(ReferenceComponent, writer);
			}

			#endregion Internal

			#endregion Methods
		}

		#endregion DataSpaceReferenceComponent

		#region DataSpaceReferenceComponentType

		private enum DataSpaceReferenceComponentType
		{
			Stream = 0,

			Storage = 1,
		}

		#endregion DataSpaceReferenceComponentType

		#region DataSpaceVersionsInfo

		/// <summary>
		/// Holds a feature identifier followed by the reader, updater and writer versions, in that
		/// fixed order for both Read and Write.
		/// </summary>
		private class DataSpaceVersionsInfo
		{
			#region Constructors

			public DataSpaceVersionsInfo(string featureIdentifier, CryptoVersion readerVersion, CryptoVersion updaterVersion, CryptoVersion writerVersion)
			{
				this.FeatureIdentifier = featureIdentifier;
				this.ReaderVersion = readerVersion;
				this.UpdaterVersion = updaterVersion;
				this.WriterVersion = writerVersion;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly string FeatureIdentifier;
			public readonly CryptoVersion ReaderVersion;
			public readonly CryptoVersion UpdaterVersion;
			public readonly CryptoVersion WriterVersion;

			#endregion Public
			#endregion Properties

			#region Methods
			#region Static

			public static DataSpaceVersionsInfo Read(BinaryReader reader)
			{
				string featureIdentifier = CryptoUtilities.ReadUnicodeLpP4(reader);
				CryptoVersion readerVersion = CryptoVersion.Read(reader);
				CryptoVersion updaterVersion = CryptoVersion.Read(reader);
				CryptoVersion writerVersion = CryptoVersion.Read(reader);

				return new DataSpaceVersionsInfo(featureIdentifier, readerVersion, updaterVersion, writerVersion);
			}

			#endregion Static
			#region Public

			public void Write(BinaryWriter writer)
			{
				CryptoUtilities.WriteUnicodeLpP4(FeatureIdentifier, writer);
				ReaderVersion.Write(writer);
				UpdaterVersion.Write(writer);
				WriterVersion.Write(writer);
			}

			#endregion Public
			#endregion Methods
		}

		#endregion DataSpaceVersionsInfo

		#region EncryptionTransformInfo

		/// <summary>
		/// The block size and cipher mode are present only when the name is non-null. A trailing
		/// uint follows in both cases: Read discards it and Write always emits 4.
		/// </summary>
		private class EncryptionTransformInfo
		{
			#region Constructors

			public EncryptionTransformInfo(string encryptionName, uint encryptionBlockSize, uint cipherMode)
			{
				this.EncryptionName = encryptionName;
				this.EncryptionBlockSize = encryptionBlockSize;
				this.CipherMode = cipherMode;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly string EncryptionName;
			public readonly uint EncryptionBlockSize;
			public readonly uint CipherMode;

			#endregion Public
			#endregion Properties

			#region Methods
			#region Static

			public static EncryptionTransformInfo Read(BinaryReader reader, IRMDSTransformInfo transformInfo)
			{
				string encryptionName = CryptoUtilities.ReadUTF8LpP4(reader);
				uint encryptionBlockSize = 0;
				uint cipherMode = 0;

				if (encryptionName != null)
				{
					encryptionBlockSize = reader.ReadUInt32();
					cipherMode = reader.ReadUInt32();
				}
				reader.ReadUInt32();

				return new EncryptionTransformInfo(encryptionName, encryptionBlockSize, cipherMode);
			}

			#endregion Static
			#region Public

			public void Write(BinaryWriter writer)
			{
				CryptoUtilities.WriteUTF8LpP4(EncryptionName, writer);
				if (EncryptionName != null)
				{
					writer.Write(EncryptionBlockSize);
					writer.Write(CipherMode);
				}
				writer.Write((uint)4);
			}

			#endregion Public
			#endregion Methods
		}

		#endregion EncryptionTransformInfo

		#region ExtensibilityHeader

		/// <summary>
		/// Consists of a single uint length; WriteDataSpaceFiles only ever writes a length of 0.
		/// </summary>
		private class ExtensibilityHeader
		{
			#region Constructors

			public ExtensibilityHeader(uint length)
			{
				this.Length = length;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly uint Length;

			#endregion Public
			#endregion Properties

			#region Methods
			#region Static

			public static ExtensibilityHeader Read(BinaryReader reader)
			{
				return new ExtensibilityHeader(reader.ReadUInt32());
			}

			#endregion Static
			#region Public

			public void Write(BinaryWriter writer)
			{
				writer.Write(Length);
			}

			#endregion Public
			#endregion Methods
		}

		#endregion ExtensibilityHeader

		#region IRM DS Transform Info

		/// <summary>
		/// Read includes the optional parts only as its flags request, but Write always writes all
		/// three, so Write needs a non-null ExtensibilityHeader.
		/// </summary>
		private class IRMDSTransformInfo
		{
			#region Constructors

			public IRMDSTransformInfo(TransformInfoHeader transformInfoHeader, ExtensibilityHeader extensibilityHeader, string xrMLLicenseS)
			{
				
				this.TransformInfoHeader = transformInfoHeader;
				this.ExtensibilityHeader = extensibilityHeader;
				this.XrMLLicenseS = xrMLLicenseS;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly TransformInfoHeader TransformInfoHeader;
			public readonly ExtensibilityHeader ExtensibilityHeader;
			public readonly string XrMLLicenseS;
			#endregion Public
			#endregion Properties

			#region Methods
			#region Static

			public static IRMDSTransformInfo Read(BinaryReader reader, bool readExtensibilityHeader, bool readXrMLLicenseS)
			{
				TransformInfoHeader hdrInfo = TransformInfoHeader.Read(reader);
				ExtensibilityHeader extensibilityHeader = readExtensibilityHeader ? ExtensibilityHeader.Read(reader) : null;
				string xrmlLicenseS = readXrMLLicenseS ? CryptoUtilities.ReadUTF8LpP4(reader) : null;
				return new IRMDSTransformInfo(hdrInfo, extensibilityHeader, xrmlLicenseS);
			}

			#endregion Static

			#region Public

			public void Write(BinaryWriter writer)
			{
				this.TransformInfoHeader.Write(writer);
				this.ExtensibilityHeader.Write(writer);
				CryptoUtilities.WriteUTF8LpP4(XrMLLicenseS, writer);
			}

			#endregion Public

			#endregion Methods
		}

		#endregion IRM DS Transform Info

		#region TransformInfoHeader

		/// <summary>
		/// Read discards the leading length and takes the fields in order. Write back-patches that
		/// length, and it counts only the length field, the type and the transform id; the name and
		/// versions follow outside it.
		/// </summary>
		private class TransformInfoHeader
		{
			#region Constants
			public const uint TransformTypeValue = 1; // MUST be set to 0x00000001. This value SHOULD be ignored.
			#endregion

			#region Constructors

			public TransformInfoHeader(uint transformType,
				string transformId,
				string transformName,
				CryptoVersion readerVersion,
				CryptoVersion updaterVersion,
				CryptoVersion writerVersion)
			{
				this.TransformType = transformType;
				this.TransformId = transformId;
				this.TransformName = transformName;
				this.ReaderVersion = readerVersion;
				this.UpdaterVersion = updaterVersion;
				this.WriterVersion = writerVersion;
			}

			#endregion Constructors
			#region Properties
			#region Public

			public readonly uint TransformType;
			public readonly string TransformId;
			public readonly string TransformName;
			public readonly CryptoVersion ReaderVersion;
			public readonly CryptoVersion UpdaterVersion;
			public readonly CryptoVersion WriterVersion;

			#endregion Public
			#endregion Properties
			#region Methods
			#region Static

			public static TransformInfoHeader Read(BinaryReader reader)
			{
				reader.ReadUInt32();
				uint transformType = reader.ReadUInt32();
				string transformID = CryptoUtilities.ReadUnicodeLpP4(reader);
				string transformName = CryptoUtilities.ReadUnicodeLpP4(reader);
				CryptoVersion readerVersion = CryptoVersion.Read(reader);
				CryptoVersion updaterVersion = CryptoVersion.Read(reader);
				CryptoVersion writerVersion = CryptoVersion.Read(reader);

				return new TransformInfoHeader(transformType, transformID, transformName, readerVersion, updaterVersion, writerVersion);
			}

			#endregion Static

			#region Public

			public void Write(BinaryWriter writer)
			{
				// The offset is kept so the placeholder written next can be replaced once the id's
				// size is known. For example, a 4-byte id string with its 4-byte prefix gives a
				// length of 4 + 4 + 8 = 16.
				long headerOffset = writer.BaseStream.Position;

				writer.Write((uint)0);
				writer.Write(TransformType);
				CryptoUtilities.WriteUnicodeLpP4(TransformId, writer);

				long pos = writer.BaseStream.Position;
				uint len = (uint)(pos - headerOffset);

				writer.BaseStream.Position = headerOffset;
				writer.Write(len);
				writer.BaseStream.Position = pos;

				CryptoUtilities.WriteUnicodeLpP4(TransformName, writer);
				ReaderVersion.Write(writer);
				UpdaterVersion.Write(writer);
				WriterVersion.Write(writer);
			}

			#endregion Public
			#endregion Methods
		}

		#endregion TransformInfoHeader

		#endregion Nested Classes
	}
}
