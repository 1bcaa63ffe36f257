namespace Infragistics.Documents.Core.MsoCrypto
{
	/// <summary>
	/// How the records of a password protected .xls file are encrypted: XOR obfuscation or RC4.
	/// </summary>
	internal enum InPlaceTransformEncryptionMode
	{
		XORObfuscation,
		RC4,
	}
}
