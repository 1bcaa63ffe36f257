/*
 * Reads the string properties of the first property set in a property set stream. Load reads the
 * header, the set's table of property ids and offsets, picks a text encoding from the code page
 * property, and then stores each 8-bit or UTF-16 string value by its id, skipping every other
 * type. Subclasses expose fixed ids through GetString, which returns null for anything not stored.
 * Load must run before the getters are used, and each call replaces earlier results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Infragistics.Documents.Core.StructuredStorage.FileTypes
{
	/// <summary>
	/// Reads the string properties of the first property set of a property set stream (MS-OLEPS),
	/// such as "\u0005SummaryInformation".
	/// </summary>
	internal abstract class PropertySetStream
	{
		private const ushort VT_I2 = 0x0002;
		private const ushort VT_LPSTR = 0x001E;
		private const ushort VT_LPWSTR = 0x001F;
		private const int CodePageProperty = 1;

		private readonly Dictionary<int, string> _strings = new Dictionary<int, string>();

		public void Load(Stream stream)
		{
			_strings.Clear();

			var reader = new BinaryReader(stream);
			// All header offsets are relative to this starting position, not to the start of the
			// stream.
			long start = stream.Position;

			// Byte order, version, system identifier and CLSID, then the property set count and the
			// first set's FMTID and offset.
			stream.Position = start + 24;
			// Offset 24 is after byte order (2), version (2), system id (4) and CLSID (16). With
			// no sets nothing is stored and every getter returns null.
			if (reader.ReadUInt32() == 0)
				return;

			// Offset 44 is the first set's offset, after the 4-byte count and the 16-byte FMTID.
			stream.Position = start + 44;
			long setStart = start + reader.ReadUInt32();

			// Skips the set's 4-byte size to reach the property count and its id and offset pairs.
			stream.Position = setStart + 4;
			int count = reader.ReadInt32();
			var offsets = new Dictionary<int, uint>();
			for (int i = 0; i < count; i++)
			{
				int id = reader.ReadInt32();
				// If an id appears twice, the later offset wins.
				offsets[id] = reader.ReadUInt32();
			}

			Encoding encoding = Encoding.Latin1;
			uint codePageOffset;
			if (offsets.TryGetValue(CodePageProperty, out codePageOffset))
			{
				stream.Position = setStart + codePageOffset;
				// The value follows the type and 2 padding bytes. It is read signed and cast back,
				// so 65001 stored as 0xFDE9 reads as -535 and becomes 65001 again.
				if (reader.ReadUInt16() == VT_I2)
				{
					reader.ReadUInt16();
					encoding = GetEncoding((ushort)reader.ReadInt16());
				}
			}

			foreach (KeyValuePair<int, uint> property in offsets)
			{
				stream.Position = setStart + property.Value;
				ushort type = reader.ReadUInt16();
				reader.ReadUInt16();

				// The size counts bytes for VT_LPSTR and characters for VT_LPWSTR, hence the
				// doubling; trailing terminators are trimmed from both.
				int size = reader.ReadInt32();
				if (type == VT_LPSTR)
					_strings[property.Key] = encoding.GetString(reader.ReadBytes(size)).TrimEnd('\0');
				else if (type == VT_LPWSTR)
					_strings[property.Key] = Encoding.Unicode.GetString(reader.ReadBytes(size * 2)).TrimEnd('\0');
			}
		}

		protected string GetString(int propertyId)
		{
			string value;
			// Null when no string was stored for the id.
			_strings.TryGetValue(propertyId, out value);
			return value;
		}

		private static Encoding GetEncoding(ushort codePage)
		{
			try
			{
				// Code page 1200 is UTF-16 little-endian and is handled without the code page
				// provider.
				if (codePage == 1200)
					return Encoding.Unicode;

				// Registering the provider makes the Windows ANSI code pages available to
				// GetEncoding.
				Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
				return Encoding.GetEncoding(codePage);
			}
			catch (ArgumentException)
			{
				// An unknown or unsupported code page falls back to Latin1 instead of failing the
				// load.
				return Encoding.Latin1;
			}
			catch (NotSupportedException)
			{
				return Encoding.Latin1;
			}
		}
	}

	/// <summary>
	/// The "\u0005SummaryInformation" stream: title, subject, author, keywords and comments.
	/// </summary>
	internal class SummaryInformation : PropertySetStream
	{
		/// <summary>
		/// Properties 2 to 6 of the summary set; each is null if absent or not stored as a string.
		/// </summary>
		public string Title { get { return this.GetString(2); } }

		public string Subject { get { return this.GetString(3); } }

		public string Author { get { return this.GetString(4); } }

		public string Keywords { get { return this.GetString(5); } }

		public string Comments { get { return this.GetString(6); } }
	}

	/// <summary>
	/// The "\u0005DocumentSummaryInformation" stream: category, manager and company.
	/// </summary>
	internal class DocumentSummaryInformation : PropertySetStream
	{
		public string Category { get { return this.GetString(2); } }

		/// <summary>
		/// Manager and company are properties 14 and 15 of the document summary set.
		/// </summary>
		public string Manager { get { return this.GetString(14); } }

		public string Company { get { return this.GetString(15); } }
	}
}
