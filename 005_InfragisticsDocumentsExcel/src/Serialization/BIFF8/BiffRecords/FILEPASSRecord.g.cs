using System;
using MsoCrypto = Infragistics.Documents.Core.MsoCrypto;
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    #region FILEPASSRecord

    // http://msdn.microsoft.com/en-us/library/dd910818.aspx

    internal class FILEPASSRecord : Biff8RecordBase
    {
        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.FILEPASS; }
        }

        #endregion Type

        #region CanBeEncrypted

        public override bool CanBeEncrypted
        {
            get
            {
                // This record should never be encrypted
                return false;
            }
        }

        #endregion CanBeEncrypted

        #region Load/Save

        private const ushort WEncryptionTypeXORObfuscation = 0x0000;
        private const ushort WEncryptionTypeRC4Encryption = 0x0001;

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            FILEPASSRecordLoadHelper(loadManager);

            // If the read transform was set, the password was verified. Otherwise we could not decrypt the file
            // and we should throw an exception.
            //
            if (loadManager.ReadRecordTransform == null)
                loadManager.Workbook.ThrowInvalidPasswordException();
        }

        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            FILEPASSRecordSaveHelper(saveManager);
        }

        #endregion Load/Save

        #region FILEPASSRecordLoadHelper

        private static void FILEPASSRecordLoadHelper(WorkbookLoadManagerExcel2003 loadManager)
        {
            byte[] passwordUnicode = loadManager.GetOpenPasswordUnicode();
            loadManager.Workbook.WasOpenPasswordUsedOnLoad = true;

            // We should only read one ushort because the algorithm version is not read as a ushort.
            ushort encryptionType = loadManager.CurrentRecordStream.ReadUInt16();

            switch (encryptionType)
            {
                case WEncryptionTypeXORObfuscation:
                    {
                        ushort key = loadManager.CurrentRecordStream.ReadUInt16();
                        ushort verifier = loadManager.CurrentRecordStream.ReadUInt16();

                        // This will of this form can throw the WorkbookOpenPasswordIncorrectException, which is OK and expected.
                        loadManager.ReadRecordTransform = MsoCrypto.InPlaceXorObfuscationTransform.VerifyPassword(
                            passwordUnicode, key, verifier);
                        break;
                    }

                case WEncryptionTypeRC4Encryption:
                    {
                        MsoCrypto.CryptoVersion version = loadManager.CurrentRecordStream.ReadVersion();
                        if (version.IsRC4)
                        {
                            byte[] salt = loadManager.CurrentRecordStream.ReadBytes(16);
                            byte[] encryptedVerifier = loadManager.CurrentRecordStream.ReadBytes(16);
                            byte[] encryptedVerifierHash = loadManager.CurrentRecordStream.ReadBytes(16);

                            // This will of this form can throw the WorkbookOpenPasswordIncorrectException, which is OK and expected.
                            loadManager.ReadRecordTransform = MsoCrypto.InPlaceRC4EncryptionTransform.VerifyPassword(passwordUnicode,
                                salt, encryptedVerifier, encryptedVerifierHash);
                        }
                        else if (version.IsRC4CryptoAPI)
                        {
                            MsoCrypto.EncryptionHeaderFlags encryptionHeaderFlags = new MsoCrypto.EncryptionHeaderFlags(loadManager.CurrentRecordStream.ReadUInt32());
                            uint encryptionHeaderSize = loadManager.CurrentRecordStream.ReadUInt32();
                            MsoCrypto.EncryptionHeader encryptionHeader = loadManager.CurrentRecordStream.ReadEncryptionHeader();
                            MsoCrypto.EncryptionVerifier encryptionVerifier = loadManager.CurrentRecordStream.ReadEncryptionVerifier(32);

                            // The default minimum key length is used if none is specified.
                            // 
                            if (encryptionHeader.KeySize == 0)
                                encryptionHeader.KeySize = 40;

                            // This will of this form can throw the WorkbookOpenPasswordIncorrectException, which is OK and expected.
                            loadManager.ReadRecordTransform = MsoCrypto.InPlaceRC4CryptoAPIEncryptionTransform.VerifyPassword(
                                passwordUnicode,
                                encryptionVerifier.Salt,
                                encryptionHeader.CreateEncryptionAlgorithm(),
                                encryptionHeader.CreateHashAlgorithm(),
                                encryptionHeader.KeySize,
                                encryptionVerifier.EncryptedVerifier,
                                encryptionVerifier.EncryptedVerifierHash);
                        }
                        else
                        {
                            // Encryption algorithm not supported
                            Workbook.ThrowEncryptionAlgorithmNotSupportedException();
                        }
                        break;
                    }

                default:
                    {
                        // Encryption algorithm not supported
                        Workbook.ThrowEncryptionAlgorithmNotSupportedException();
                        break;
                    }
            }
        }

        #endregion FILEPASSRecordLoadHelper

        #region FILEPASSRecordSaveHelper

        private static void FILEPASSRecordSaveHelper(WorkbookSaveManagerExcel2003 saveManager)
        {
            byte[] passwordUnicode = saveManager.Workbook.GetOpenPasswordUnicode();

            MsoCrypto.InPlaceTransformEncryptionMode mode = saveManager.Workbook.Preferred2003EncryptionMode;

            switch (mode)
            {
                case MsoCrypto.InPlaceTransformEncryptionMode.XORObfuscation:
                    {
                        saveManager.CurrentRecordStream.Write((ushort)0x0000);

                        // Get a transform and its password verification data
                        ushort key;
                        ushort verifier;
                        MsoCrypto.InPlaceXorObfuscationTransform transform = MsoCrypto.InPlaceXorObfuscationTransform.Create(passwordUnicode, out key, out verifier);

                        // Write the transform data to the current record stream
                        saveManager.CurrentRecordStream.Write(key);
                        saveManager.CurrentRecordStream.Write(verifier);
                        saveManager.WriteRecordTransform = transform;

                        break;
                    }

                case MsoCrypto.InPlaceTransformEncryptionMode.RC4:
                default:
                    {
                        saveManager.CurrentRecordStream.Write((ushort)0x0001);
                        saveManager.CurrentRecordStream.Write(MsoCrypto.CryptoVersion.RC4);

                        // Get a transform and its password verification data
                        byte[] salt;
                        byte[] encryptedVerifier;
                        byte[] encryptedVerifierHash;
                        MsoCrypto.InPlaceRC4EncryptionTransform transform = MsoCrypto.InPlaceRC4EncryptionTransform.Create(passwordUnicode, out salt,
                            out encryptedVerifier, out encryptedVerifierHash);

                        // Write the transform data to the current record stream
                        saveManager.CurrentRecordStream.Write(salt);
                        saveManager.CurrentRecordStream.Write(encryptedVerifier);
                        saveManager.CurrentRecordStream.Write(encryptedVerifierHash);
                        saveManager.WriteRecordTransform = transform;

                        break;
                    }
            }
        }

        #endregion FILEPASSRecordSaveHelper
    }

    #endregion FILEPASSRecord
}
