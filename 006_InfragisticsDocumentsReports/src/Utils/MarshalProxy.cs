/*
 * Static pass-throughs to Marshal for unmanaged memory. AllocHGlobal returns a block that must
 * later be released with FreeHGlobal. The two Copy overloads move bytes from unmanaged memory into
 * an array and from an array into unmanaged memory, and SizeOf gives a type's unmanaged size.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Documents.Reports.Utils
{
	#region MarshalProxy

	internal class MarshalProxy
	{
	#region Methods

		[SecurityCritical]
		internal static nint AllocHGlobal(
			int cb)
		{
			return Marshal.AllocHGlobal(cb);
		}

		[SecurityCritical]
		internal static void Copy(
			nint source,
			byte[] destination,
			int startIndex,
			int length)
		{
			Marshal.Copy(
				source,
				destination,
				startIndex,
				length);
		}

		[SecurityCritical]
		internal static void Copy(
			byte[] source,
			int startIndex,
			nint destination,
			int length)
		{
			Marshal.Copy(
				source,
				startIndex,
				destination,
				length);
		}

		[SecurityCritical]
		internal static void FreeHGlobal(nint hglobal)
		{
			Marshal.FreeHGlobal(hglobal);
		}

		internal static int SizeOf(Type t) { return Marshal.SizeOf(t); }

	#endregion // Methods
	} // MarshalProxy

	#endregion // MarshalProxy
} // Infragistics.Documents.Reports.Utils
