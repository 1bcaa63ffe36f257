/*
 * Declares P/Invoke entry points into user32 and gdi32 for reading a font's raw file bytes through
 * GDI. GetFontData reads from whatever font is selected into the device context, so a caller gets
 * a context and selects the font first, then restores the selection, deletes the font object and
 * releases the context.
 */
using System;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Reports.TTF
{
	/// <summary>
	/// The Win32 calls that read the font file of a GDI font (Windows only).
	/// </summary>
	internal static class NativeWindowMethods
	{
		[DllImport("user32.dll", EntryPoint = "GetDC")]
		internal static extern IntPtr GetDCApi(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		internal static extern int ReleaseDCApi(IntPtr hWnd, IntPtr hdc);

		[DllImport("gdi32.dll", EntryPoint = "SelectObject")]
		internal static extern IntPtr SelectObjectApi(IntPtr hdc, IntPtr hObject);

		[DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
		internal static extern bool DeleteObjectApi(IntPtr hObject);

		[DllImport("gdi32.dll", EntryPoint = "GetFontData")]
		internal static extern uint GetFontDataApi(IntPtr hdc, uint table, uint offset, byte[] buffer, uint length);
	}
}
