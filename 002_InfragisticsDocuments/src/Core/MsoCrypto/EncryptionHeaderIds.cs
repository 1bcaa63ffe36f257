namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// Values of <see cref="EncryptionHeader.AlgId"/> (CAEXCryptoAlgorithmId).
	/// </summary>
	internal static class EncryptionHeaderAlgorithmID
	{
		public const int AES_128 = EncryptionHeader.AlgIdAES128;
	}

	/// <summary>
	/// Values of <see cref="EncryptionHeader.AlgIdHash"/> (CAEXHashAlgorithmId).
	/// </summary>
	internal static class EncryptionHeaderHashAlgorithmId
	{
		public const int SHA1 = EncryptionHeader.AlgIdHashSHA1;
	}

	/// <summary>
	/// Values of <see cref="EncryptionHeader.ProviderType"/> (CAEXProviderType).
	/// </summary>
	internal static class EncryptionHeaderProviderType
	{
		public const uint AES = 0x00000018;
	}
}
