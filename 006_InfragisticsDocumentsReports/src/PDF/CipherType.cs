namespace Infragistics.Documents.Reports.PDF
{
	/// <summary>
	/// Cipher used to encrypt a PDF document. Default is RC4 (R3/V2); AES writes an AESV2 crypt filter.
	/// </summary>
	public enum CipherType
	{
		RC4,
		AES,
		Default = RC4
	}
}
