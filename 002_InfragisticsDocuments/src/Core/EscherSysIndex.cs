namespace Infragistics.Documents.Core
{
	/// <summary>
	/// A system color index of an Office drawing (Escher) color; the low three bytes of a color
	/// whose system flag is set.
	/// </summary>
	internal enum EscherSysIndex
	{
	}
}
