using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Text.Unicode;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Contains utilities methods.
	/// </summary>
	internal static class Utilities
	{
		public const RegexOptions RegexOptionsCompiled = RegexOptions.Compiled;

		/// <summary>
		/// Number of EMUs in a single typographic point (pt).
		/// <para> 1 pt = 12700 EMUs</para>
		/// </summary>
		private const double EMUsPerPoint = 12700.0;

		/// <summary>
		/// Number of twips in a single typographic point (pt)
		/// <para> 1 pt = 20 twips</para>
		/// </summary>
		private const double TwipsPerPoint = 20.0;

		static Utilities()
		{
			// Without this registration, Encoding.GetEncoding at EncodingGetEncoding throws for
			// legacy code pages that .NET Core does not ship by default.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		#region AppendDataForMD4
		// 
		// http://en.wikipedia.org/wiki/MD4#Implementation_of_Merkle.E2.80.93Damg.C3.A5rd_strengthening
		// Internal method used to append input data for creation of MD4 Hash     
		//
		internal static byte[] AppendDataForMD4(byte[] data)
		{
			// The padding works on the message length in bits; for example, 3 bytes give 24 bits.
			var initialMessageLength = data.Length * 8L;

			// The remainder is always in [0, 511] and is a multiple of 8, because the bit length
			// is a whole number of bytes.
			var appendLength = (int)((ulong)initialMessageLength % 512);

			// (-initialMessageLength - 64) % 512, but with using value in range [1, 512]
			var trailingBits = (appendLength < 448 ? 448 - appendLength : 960 - appendLength) / 8;

			// The padded buffer is always a multiple of 64 bytes. For 3 bytes, trailingBits = (448
			// - 24) / 8 = 53, so the buffer is 3 + 53 + 8 = 64. For 56 bytes (448 bits),
			// trailingBits = (960 - 448) / 8 = 64, so the buffer is 56 + 64 + 8 = 128.
			var buffer = new byte[data.Length + trailingBits + 8]; // 8 is length of long
			Buffer.BlockCopy(data, 0, buffer, 0, data.Length);

			// trailingBits is always at least 1, so the 0x80 marker byte always fits before the
			// length field. The rest of the padding stays zero from the array allocation.
			buffer[data.Length] = 0x80; // add one '1' bit, trailingBits - 1 '0' bits, and 8 bytes for 64bit message length
			// The bit length goes into the last 8 bytes. BitConverter emits them in host byte
			// order.
			Buffer.BlockCopy(BitConverter.GetBytes((ulong)initialMessageLength), 0, buffer, data.Length + trailingBits, 8);

			return buffer;
		}
		#endregion // AppendDataForMD4

		#region ComputeMD5Hash

		public static byte[] ComputeMD5Hash(byte[] data)
		{
			var provider = MD5.Create();
			return provider.ComputeHash(data);

		}
		#endregion // ComputeMD5Hash

		#region CreateFormatException

		public static FormatException CreateFormatException<T>(string value)
		{
			return new FormatException(GetString("LE_FormatException_TypeError", typeof(T).Name, value));
		}
		#endregion // CreateFormatException

		#region DecodeEscherColor

		public static void DecodeEscherColor(uint? colorPropertyValue, uint? opacityPropertyValue,
										out Color? argbValue, out byte? schemeIndex, out EscherSysIndex? systemColorValue, out short? paletteIndex)
		{
			argbValue = null;
			schemeIndex = null;
			systemColorValue = null;
			paletteIndex = null;

			if (colorPropertyValue == null)
				return; // No color was specified!

			// Calculate alpha value
			byte alpha = 255;
			if (opacityPropertyValue != null)
			{
				var normalizedOpacity = DecodeFixedPoint16x16Value(opacityPropertyValue.Value); // Higher value means more opaque
				// 16.16 opacity 0x00010000 is 1.0, giving alpha 255. 0x00008000 is 0.5, so 127.5
				// rounds away from zero to 128. Alpha is applied only in the RGB branch.
				alpha = (byte)MidpointRoundingAwayFromZero(normalizedOpacity * 255f);
			}

			var serializedColor = colorPropertyValue.Value;

			// The high byte selects how the low bytes are read. Values that are not a palette,
			// scheme or system index, including PaletteRGB, SystemRGB and 0, fall through to plain
			// RGB.
			var colorType = (ColorIndex)(byte)(serializedColor >> 24);
			switch (colorType)
			{
				case ColorIndex.PaletteIndex:
					// The low 16 bits are kept as a signed short. The encoder writes the same bits
					// back through ushort, so negative indexes round-trip.
					paletteIndex = unchecked((short)(serializedColor & 0xffff));
					break;
				case ColorIndex.SchemeIndex:
					schemeIndex = unchecked((byte)(serializedColor & 0xff));
					break;
				case ColorIndex.SysIndex:
					systemColorValue = (EscherSysIndex)unchecked((int)(serializedColor & 0xffffff));
					break;
				default:
					// Red is the lowest byte and blue the third, mirroring the layout
					// EncodeEscherColor writes.
					var red = unchecked((byte)(serializedColor & 0xff));
					var green = unchecked((byte)((serializedColor & 0xff00) >> 8));
					var blue = unchecked((byte)((serializedColor & 0xff0000) >> 16));

					argbValue = Color.FromArgb(alpha, red, green, blue);
					break;
			}
		}
		#endregion // DecodeEscherColor

		#region DecodeFixedPoint16x16Value

		/// <summary>
		/// Converts signed fixed point value [16.16] in decimal representation.
		/// </summary>
		public static float DecodeFixedPoint16x16Value(uint value)
		{
			// Extract integer part - big endian int16 value
			var integerPart = unchecked((short)(value >> 16));

			// Extract fraction part - big endian uint16 value
			var fractionPart = unchecked((ushort)(value & 0xffff));

			// Integer part + fraction part
			// In case of negative values result is: integer part - fraction part
			return (integerPart + (float)fractionPart / (1 << 16));
		}
		#endregion // DecodeFixedPoint16x16Value

		#region EncodeEscherColor

		internal static void EncodeEscherColor(Color? argbValue, byte? schemeIndex, EscherSysIndex? systemColorValue, short? paletteIndex,
		   out uint? colorPropertyValue, out uint? opacityPropertyValue)
		{
			colorPropertyValue = null;
			opacityPropertyValue = null;

			// Only one color form is encoded, in priority order: ARGB, scheme, system, then
			// palette. If all are null, both outputs stay null.
			if (argbValue != null)
			{
				// argbValue.A is opacity value of specified color.
				// Please note: Alpha == 255 is Opaque color without Opacity property, and
				//              Alpha != 255 is Transparent color with Opacity property set accordingly.

				// BIFF8 rgbColor is normally encoded as:
				// Byte# :  0 |  1 |  2 | 3
				//   Data: Red |Green|Blue|00

				colorPropertyValue = (uint)(argbValue.Value.B << 16 | // Blue component
											argbValue.Value.G << 8 |  // Green component
											argbValue.Value.R);       // Red component

				byte alpha = argbValue.Value.A;
				// Alpha 255 writes no opacity property, and decoding a missing opacity yields 255,
				// so opaque colors round-trip. Alpha 128 gives 128 / 255 * 65536 = 32896.5, which
				// rounds to 0x00008081. That decodes to 128.002 * ... and rounds back to 128.
				if (alpha != 255)
				{
					// Calculate opacity
					double normalizedOpacity = (alpha / 255.0); // Higher value means more opaque
																// Encode value as fixed point 16x16 value
					opacityPropertyValue = EncodeFixedPoint16x16Value(normalizedOpacity);
				}
			}
			else if (schemeIndex != null) // Encoding a scheme color
			{
				// With a scheme-value, the highest byte in the number is written as 0x08
				// and the lowest byte should contain the value of the scheme-value. F.ex.
				// the number 0x08000001 describes a scheme-color with the value 0x1.
				colorPropertyValue = 0x08000000u + schemeIndex.Value;
			}

			else if (systemColorValue != null)
			{
				// System color is encoded with the highest byte written as 0x10
				// and the lower bytes containing the system color value.

				uint writtenValue = 0x10000000;
				// The decoder keeps only the low 24 bits for a system index. System values above
				// 0xFFFFFF would overlap the 0x10 marker byte.
				writtenValue |= unchecked((uint)systemColorValue.Value);
				colorPropertyValue = writtenValue;
			}

			else if (paletteIndex != null)
			{
				// Encoding as an internal palette index
				// With an internal-palette-reference, the highest byte is written as 0x01
				// and the two lowest bytes should contain the internal palette index.
				// F.ex. 0x01000052 describes the palette index 0x52.
				colorPropertyValue = 0x01000000u + unchecked((ushort)paletteIndex.Value);
			}
		}
		#endregion // EncodeEscherColor

		#region EncodeFixedPoint16x16Value

		/// <summary>
		/// Converts fixed point [16.16] value in 32bit representation compatible with XL.
		/// </summary>
		public static uint EncodeFixedPoint16x16Value(double value)
		{
			// Extract integer part
			var integerPart = unchecked((short)Truncate(value));

			// Extract fraction part
			var fractionPart = unchecked((ushort)MidpointRoundingAwayFromZero(Math.Abs((value % 1)) * (1 << 16)));

			// Integer part + fraction part
			return unchecked((uint)((integerPart << 16) + fractionPart)); // In case of negative value we combine integer part and fraction part!
		}
		#endregion // EncodeFixedPoint16x16Value

		#region DebugAssert

		/// <summary>
		/// Checks a <see cref="Boolean"/> value in debug builds.
		/// </summary>
		/// <param name="condition">Expression result that is expected to be <see langword="true"/>.</param>
		/// <param name="message">The message describing the failed check.</param>
		[Conditional("DEBUG")]
		public static void DebugAssert(bool condition, string message = null)
		{
			// This is just for the Debug messages
			if (ShouldDisableDebugMessages)
				return;
		}

		/// <summary>
		/// Reports a failure in debug builds.
		/// </summary>
		/// <param name="message">Message to display.</param>
		[Conditional("DEBUG")]
		public static void DebugFail(string message)
		{
			// This is just for the Debug messages
			if (ShouldDisableDebugMessages)
				return;
		}
		#endregion // DebugAssert

		#region ForEach<T>IEnumerable

		/// <summary>
		/// Performs the specified <see cref="Action"/> on each element of a sequence.
		/// </summary>
		/// <typeparam name="T">Data type of the items of the sequence.</typeparam>
		/// <param name="sequence">The sequence over which to iterate.</param>
		/// <param name="action">A <see cref="Action{T}"/> to perform on each element of <paramref name="sequence"/>.</param>
		public static void ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
		{
			foreach (var item in sequence)
			{
				action(item);
			}
		}
		#endregion // ForEach<T>IEnumerable

		#region EMUToTwips

		/// <summary>
		/// Converts EMU value to twips value.
		/// </summary>
		/// <param name="emuValue">Value in EMU to convert to twips.</param>
		public static double EMUToTwips(long emuValue)
		{
			// Convert EMU value to twips value;
			return emuValue * TwipsPerPoint / EMUsPerPoint;
		}
		#endregion // EMUToTwips

		#region EncodingGetEncoding
		public static Encoding EncodingGetEncoding(int codePage)
		{
			return Encoding.GetEncoding(codePage);
		}
		#endregion EncodingGetEncoding

		#region EncodingGetCodePage
		public static int EncodingGetCodePage(Encoding encoding) { return encoding.CodePage; }
		#endregion EncodingGetCodePage

		#region EncodingGetWebName
		public static string EncodingGetWebName(Encoding encoding)
		{
			try
			{
				// Some encodings throw from WebName; for those, the code page number is returned
				// as text instead.
				return encoding.WebName;
			}
			catch
			{
				return EncodingGetCodePage(encoding).ToString();
			}
		}
		#endregion EncodingGetWebName

		#region EncodingDefault
		public static Encoding EncodingDefault { get { return Encoding.Default; } }
		#endregion EncodingDefault

		#region GetAssemblyFromType
		public static Assembly GetAssemblyFromType(Type type)
		{
			return type.Assembly;
		}
		#endregion GetAssemblyFromType


		#region  CurrentCultureInfoLCID

		public static int CurrentCultureInfoLCID { get { return CultureInfo.CurrentCulture.LCID; } }

		#endregion End -- CurrentCultureInfoLCID

		#region  GetCultureInfo

		public static System.Globalization.CultureInfo GetCultureInfo(int culture)
		{
			return System.Globalization.CultureInfo.GetCultureInfo(culture);
		}

		#endregion End -- GetCultureInfo

		#region GetFileName

		public static string GetFileName(this Stream stream)
		{
			var fs = stream as FileStream;
			if (fs == null)
				return null;

			return fs.Name;
		}
		#endregion // GetFileName

		#region GetHexValue

		public static int GetHexValue(char c)
		{
			// Non-hex characters return 0, the same as '0', so callers must check IsHexDigit first
			// to tell them apart.
			if ('0' <= c && c <= '9')
				return (int)c - 0x30;
			if ('a' <= c && c <= 'f')
				return ((int)c - (int)'a' + 10);
			if ('A' <= c && c <= 'F')
				return ((int)c - (int)'A' + 10);

			return 0;
		}
		#endregion // GetHexValue

		#region GetString

		/// <summary>
		/// Returns the localized string according to <paramref name="name"/>.
		/// </summary>
		/// <param name="name">Name of the string.</param>
		/// <returns>The localized string.</returns>
		public static string GetString(string name)
		{
			return SR.GetString(name);
		}

		/// <summary>
		/// Returns the localized and parametrized string according to <paramref name="name"/>.
		/// </summary>
		/// <param name="name">Name of the string.</param>
		/// <param name="args">Array of objects to format. Each value will replace corresponding format item in format string.</param>
		/// <returns>The localized string.</returns>
		public static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}
		#endregion

		#region IsHexDigit

		public static bool IsHexDigit(char c)
		{
			return ('0' <= c && c <= '9') || ('a' <= c && c <= 'f') || ('A' <= c && c <= 'F');
		}
		#endregion // IsHexDigit

		#region IsNullResolved

		public static bool IsNullResolved(object value)
		{
			// DBNull.Value counts as null, so database nulls and CLR nulls are handled alike.
			return value == null || value == DBNull.Value;
		}
		#endregion // IsNullResolved

		#region LogDebuggerError
		internal static void LogDebuggerError(string message, int level = 40, string category = "Global")
		{
			// Messages are dropped unless a debugger is attached and logging.
			if (Debugger.IsAttached && Debugger.IsLogging())
				Debugger.Log(level, category, message);
		}
		#endregion // LogDebuggerError

		#region MidpointRoundingAwayFromZero

		#region float MidpointRoundingAwayFromZero(float value)
		public static float MidpointRoundingAwayFromZero(float value)
		{
			// The float overload rounds through double, then narrows the result.
			var dblResult = MidpointRoundingAwayFromZero(value, 0);

			return unchecked((float)dblResult);
		}

		#endregion //float MidpointRoundingAwayFromZero(float value)

		#region double MidpointRoundingAwayFromZero(double value)
		public static double MidpointRoundingAwayFromZero(double value)
		{
			return MidpointRoundingAwayFromZero(value, 0);
		}
		#endregion //double MidpointRoundingAwayFromZero(double value)

		#region double MidpointRoundingAwayFromZero(double value, int digits)
		public static double MidpointRoundingAwayFromZero(double value, int digits)
		{
			// Math.Round accepts only 0 to 15 digits and throws outside that range, so other digit
			// counts are rounded by scaling. For digits = -1 and value 25: 25 * 0.1 + 0.5 = 3, and
			// 3 / 0.1 = 30.
			if (digits < 0 || digits > 15)
			{
				double multiplier = Math.Pow(10, digits);
				var sign = Math.Sign(value);
				return (Utilities.Truncate(value * multiplier + 0.5 * sign) / multiplier);
			}

			return (Math.Round(value, digits, MidpointRounding.AwayFromZero));
		}
		#endregion //double MidpointRoundingAwayFromZero(double value, int digits)

		#endregion //MidpointRoundingAwayFromZero

		#region ReadNullTerminatedUnicodeString

		public static string ReadNullTerminatedUnicodeString(this BinaryReader reader)
		{
			var buffer = new List<byte>();
			while (true)
			{
				// Characters are read in two-byte units, and only a zero pair ends the string.
				// ReadByte throws EndOfStreamException if the stream ends before the terminator.
				var byte1 = reader.ReadByte();
				var byte2 = reader.ReadByte();

				if (byte1 == 0 && byte2 == 0)
					break;

				buffer.Add(byte1);
				buffer.Add(byte2);
			}

			return Encoding.Unicode.GetString(buffer.ToArray());
		}
		#endregion // ReadNullTerminatedUnicodeString

		#region RotateBitsLeft

		public static uint RotateBitsLeft(uint source, int numberOfBits)
		{
			// C# masks a uint shift count to 5 bits, so numberOfBits of 0 or 32 returns source
			// unchanged.
			return ((source >> (32 - numberOfBits)) |
					source << numberOfBits);
		}
		#endregion // RotateBitsLeft

		#region RoundUpToMultiple

		public static int RoundUpToMultiple(int value, int multipleBase)
		{
			// multipleBase must be nonzero, since zero throws DivideByZeroException. Example:
			// value 10, base 4 gives 10 + 4 - 1 - (9 % 4) = 12. Value 12 stays 12.
			return value + multipleBase - 1 - (value - 1) % multipleBase;
		}
		#endregion // RoundUpToMultiple

		#region ShouldDisableDebugMessages

		public static bool ShouldDisableDebugMessages { get; set; }

		#endregion // ShouldDisableDebugMessages

		#region SortMergeGeneric

		/// <summary>
		/// Does sorting implemented by the Merge Sort algorithm.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="List{T}"/>'s items.</typeparam>
		/// <param name="list">The list to sort.</param>
		/// <param name="comparer">Compares two <see cref="T"/> elements.</param>
		internal static void SortMergeGeneric<T>(List<T> list, IComparer<T> comparer)
		{
			// Sort implemented by the Merge Sort algorithm

			var arr = list.ToArray();
			// Passing null makes the overload clone the array for scratch space.
			SortMergeGeneric<T>(arr, null, comparer);
			list.Clear();
			list.AddRange(arr);
		}

		/// <summary>
		/// Does sorting implemented by the Merge Sort algorithm.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="List{T}"/>'s items.</typeparam>
		/// <param name="arr">The array to sort.</param>
		/// <param name="tmpArr">The array used internally as temporary. If it is null new array is built. </param>
		/// <param name="comparer">Compares two <see cref="T"/> elements.</param>
		internal static void SortMergeGeneric<T>(T[] arr, T[] tmpArr, IComparer<T> comparer)
		{
			// Sort implemented by the Merge Sort algorithm

			SortMergeGeneric<T>(arr, tmpArr, comparer, 0, arr.Length - 1);
		}

		/// <summary>
		/// Does sorting implemented by the Merge Sort algorithm.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="List{T}"/>'s items.</typeparam>
		/// <param name="arr">The array to sort.</param>
		/// <param name="tmpArr">The array used internally as temporary. If it is null new array is built. </param>
		/// <param name="comparer">Compares two <see cref="T"/> elements.</param>
		/// <param name="si">Start index for sorting</param>
		/// <param name="ei">End index for sorting</param>
		internal static void SortMergeGeneric<T>(T[] arr, T[] tmpArr, IComparer<T> comparer, int si, int ei)
		{
			if (arr == null)
				throw new ArgumentNullException("arr");
			if (comparer == null)
				throw new ArgumentNullException("comparer");

			// Sort implemented by the Merge Sort algorithm
			if (tmpArr == null)
			{
				// tmpArr must hold the same items as arr in the sorted range, because the helper
				// alternates the two arrays as source and destination at each level. A
				// caller-supplied tmpArr must be at least as long as arr.
				tmpArr = (T[])arr.Clone();
			}
			else
				Array.Copy(arr, tmpArr, arr.Length);

			SortMergeHelper<T>(arr, tmpArr, comparer, si, ei);
		}

		private static void SortMergeHelper<T>(T[] arr, T[] tmpArr,
				IComparer<T> comparer, int si, int ei)
		{
			// Small ranges are sorted with insertion sort instead of recursing further

			if (ei - si < 6)  // Insert sort
			{
				for (int sort = 1 + si; sort <= ei; sort++)
				{
					// Find the position where the new element belongs
					T temp = arr[sort];
					int hole = sort;
					for (; hole > si; hole--)
					{
						T elem = arr[hole - 1];
						// Stopping on equality keeps equal items in their original order, so the
						// sort is stable.
						if (comparer.Compare(temp, elem) >= 0)
							break;
						arr[hole] = elem;
					}

					if (sort != hole)
						arr[hole] = temp;
				}

				return;
			}

			int mid = (si + ei) / 2;
			// The roles swap here. Each half is sorted into tmpArr using arr as scratch, then
			// merged from tmpArr back into arr.
			SortMergeHelper<T>(tmpArr, arr, comparer, si, mid);       // sort the lower half
			SortMergeHelper<T>(tmpArr, arr, comparer, 1 + mid, ei); // sort the upper half

			// Merge the sorted halfs:
			int s1 = si, s2 = 1 + mid;
			T v1 = default(T), v2 = default(T);

			for (int d = si; d <= ei; d++) // Loop until destination walks all items
			{
				// Once a half is exhausted its v1 or v2 keeps a stale value. The s2 > ei and s1 <=
				// mid checks below keep that value from being chosen.
				if (s1 <= mid)
					v1 = tmpArr[s1];

				if (s2 <= ei)
					v2 = tmpArr[s2];

				// On ties the lower half wins, which keeps the merge stable.
				if (s2 > ei || (s1 <= mid && comparer.Compare(v1, v2) <= 0))
				{
					arr[d] = v1;
					s1++;
				}
				else
				{
					arr[d] = v2;
					s2++;
				}
			}
		}
		#endregion // SortMergeGeneric

		#region StreamToArray

		public static byte[] StreamToArray(this Stream stream)
		{
			if (stream.CanSeek)
			{
				// Only the bytes from the current position to the end are read. If the stream
				// yields fewer bytes, ReadAtLeast returns a short count instead of throwing, and
				// the array is trimmed to that count.
				var arr = new byte[stream.Length - stream.Position];
				var total = stream.ReadAtLeast(arr, arr.Length, false);
				if (total < arr.Length)
					Array.Resize(ref arr, total);
				return arr;
			}

			const int bufferSize = 16384; // 16Kb
			var buffer = new byte[bufferSize];
			using (var memoryStream = new MemoryStream())
			{
				var bytesRead = 0;
				// Non-seekable streams are copied in 16 KB chunks until Read returns 0.
				while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					memoryStream.Write(buffer, 0, bytesRead);
				}

				return memoryStream.ToArray();
			}
		}
		#endregion //StreamToArray

		#region Swap

		public static void Swap<T>(ref T value1, ref T value2)
		{
			T temp = value1;
			value1 = value2;
			value2 = temp;
		}
		#endregion // Swap

		#region ToInt16

		internal static Int16 ToInt16(int v)
		{
			unchecked
			{
				return (Int16)v;
			}
		}
		#endregion //ToInt16

		#region Truncate

		/// <summary>
		/// Calculates the integral part of a specified double-precision floating-point number.
		/// </summary>
		/// <param name="value">A double-precision floating-point number.</param>
		/// <returns>The integral part of <paramref name="value"/>; that is, the number that remains after any fractional digits have been discarded.</returns>
		public static double Truncate(double value)
		{
			return Math.Truncate(value);
					
		}
		#endregion Truncate

		#region TryGetFileStream

		public static Stream TryGetFileStream(string sourcePath, string path, out string resolvedPath)
		{
			resolvedPath = null;
			try
			{
				if (sourcePath == null)
				{
					resolvedPath = path;
				}
				else
				{
					// path is resolved relative to sourcePath. Any failure here or in the download
					// returns null. resolvedPath may already be set when null is returned.
					var uri1 = new Uri(sourcePath, UriKind.RelativeOrAbsolute);
					var uri2 = new Uri(uri1, path);
					resolvedPath = uri2.OriginalString;
				}

				var wc = new WebClient();

				// The whole resource is loaded into memory before the stream is returned.
				return new MemoryStream(wc.DownloadData(resolvedPath));
			}
			catch
			{
				// ignored
			}

			return null;
		}
		#endregion // TryGetFileStream

		#region TryParseExactDate

		internal static bool TryParseExactDate(string s, string format, IFormatProvider provider, out DateTime result)
		{
			return DateTime.TryParseExact(s, format, provider, DateTimeStyles.None, out result);
		}
		#endregion // TryParseExactDate

		#region TwipsToEMU

		/// <summary>
		/// Converts twips value to EMU value.
		/// </summary>
		/// <param name="twipsValue">Value in twips to convert to EMUs.</param>
		public static long TwipsToEMU(double twipsValue)
		{
			// Convert twips value to EMUs
			return unchecked((long)MidpointRoundingAwayFromZero(twipsValue / TwipsPerPoint * EMUsPerPoint));
		}
		#endregion // TwipsToEMU

		#region WriteToBufferAsUnicode

		public static void WriteNullTerminatedUnicodeString(this BinaryWriter writer, string value)
		{
			var bytes = Encoding.Unicode.GetBytes(value);

			writer.Write(bytes);
			// The two zero bytes are the terminator ReadNullTerminatedUnicodeString looks for. A
			// value containing '\0' reads back cut short at that character.
			writer.Write((byte)0); // The last character MUST be 0(null-terminated)
			writer.Write((byte)0);
		}
		#endregion // WriteToBufferAsUnicode

		#region VerifyNotNull

		/// <summary>
		/// Verifies whether provided value is not null. If it is null, throws an <see cref="ArgumentNullException"/>.
		/// </summary>
		public static void VerifyNotNull(object value, string paramName)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
		#endregion // VerifyNotNull

		#region VerifyValueInRange

		public static void VerifyValueInRange<T>(double value, string paramName, double minValue, double maxValue)
		{
			if (!(minValue <= value && value <= maxValue))
			{
				// T is used only to name the type in the message; the check itself works on
				// doubles.
				var message = GetString("LE_ArgumentOutOfRangeException_ValueError", typeof(T).Name, minValue, maxValue);

				throw new ArgumentOutOfRangeException(paramName, value, message);
			}
		}
		#endregion // VerifyValueInRange

		#region Nested type: ColorIndex

		/// <summary>
		/// Represents the special color bytes in XL.
		/// </summary>
		private enum ColorIndex : byte
		{
			PaletteIndex = 0x01,
			PaletteRGB = 0x2,
			SystemRGB = 0x04,
			SchemeIndex = 0x08,
			SysIndex = 0x10,
		}
		#endregion // Nested type: ColorIndex

	} // class

} // namespace
