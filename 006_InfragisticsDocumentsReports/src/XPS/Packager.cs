using System.IO;
using System.IO.Compression;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.XPS
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Writes a zip archive straight to the stream. Each AddItem call writes one local entry at
	/// once. Seal then writes the central directory and the end record, so it must come last, after
	/// every item. The stream must be writable and must expose Position.
	/// </summary>
	internal class Packager
	{
		#region Fields

		Stream					_stream;
		List<Item>				_items;
		Checksum				_checksum;
		/// <summary>
		/// Where the next local header starts. After the last item this is also where the central
		/// directory starts, and Seal relies on that.
		/// </summary>
		UInt32					_offset;

		#endregion

		#region Construction

		public Packager( Stream stream )
		{
			if ( stream == null )
				throw new ArgumentNullException( "stream" );

			_stream		= stream;
			_items		= new List<Item>();
			_checksum	= new Checksum();
		}

		#endregion

		#region Internal Members

		public void AddItem( string name, Stream data )
		{
			if ( name == null )
				throw new ArgumentNullException( "name" );

			if ( data == null )
				throw new ArgumentNullException( "data" );

			// Update reads from the current position to the end, so the stream is rewound first.
			// It is rewound again below because the checksum pass leaves it at the end.
			data.Position		= 0;

			// Update XORs the seed into the current value. Starting from 0 makes the register
			// begin at 0xffffffff, as CRC-32 requires.
			_checksum.Reset();
			_checksum.Update( data );

			MemoryStream	ms	= new MemoryStream();
			byte[]			buf	= new byte[ data.Length];

			// Disposing the DeflateStream flushes the final compressed block into ms. Calling
			// ToArray only after the using block is what makes the data complete.
			using ( DeflateStream def = new DeflateStream( ms, CompressionMode.Compress ) )
			{
				data.Position = 0;
				data.Read( buf, 0, buf.Length );
				def.Write( buf, 0, buf.Length );
			}

			buf					= ms.ToArray();
			ms					= null;

			Item	item		= new Item();
			item.Name			= name;
			// Sizes and offsets are 32-bit fields with no zip64 extension, so larger values do not
			// fit.
			item.Size			= (UInt32)data.Length;
			item.CompressedSize	= (UInt32)buf.Length;
			item.Checksum		= _checksum.Value;
			item.DateTime		= PackDateTime( DateTime.Now );
			// The offset is captured before the header is written, because the central directory
			// points at the header's first byte.
			item.Offset			= _offset;

			_items.Add( item );

			// write local file header
			WriteUInt( 0x04034b50 );							// local file header signature
			WriteUShort( 20 );									// version needed to extract
			WriteUShort( 0 );									// general purpose bit flag
			WriteUShort( 8 );									// compression method
			WriteUInt( item.DateTime );							// time and date
			WriteUInt( item.Checksum );							// CRC-32
			WriteUInt( item.CompressedSize );					// compressed size
			WriteUInt( item.Size );								// uncompressed size
			// Names are stored as ASCII, and their byte length must fit the 16-bit length field.
			byte[]	encodedName	= EncodingProxy.ASCII.GetBytes( item.Name );
			WriteUShort( (UInt16)encodedName.Length );			// file name length
			WriteUShort( (UInt16)0 );							// extra field length
			_stream.Write( encodedName, 0,	 encodedName.Length );	// file name
																// extra field
			_stream.Write( buf, 0, buf.Length );				// compressed data

			// This becomes the offset of the next item, or the central directory start if Seal
			// follows.
			_offset = (UInt32)_stream.Position;
		}

		/// <summary>
		/// Repeats each item's header fields, adding the stored local offset, and then writes the
		/// end record. Call it once; a second call appends another directory.
		/// </summary>
		public void Seal()
		{
			// The directory begins at _offset. Its size is therefore the stream position after
			// this loop minus _offset.
			foreach ( Item item in _items )
			{
				// write central directory file header
				WriteUInt( 0x02014b50 );							// central file header signature
				WriteUShort( 20 );									// version made by
				WriteUShort( 20 );									// version needed to extract
				WriteUShort( 0 );									// general purpose bit flag
				WriteUShort( 8 );									// compression method
				WriteUInt( item.DateTime );							// time and date
				WriteUInt( item.Checksum );							// CRC-32
				WriteUInt( item.CompressedSize );					// compressed size
				WriteUInt( item.Size );								// uncompressed size
				byte[]	encodedName	= EncodingProxy.ASCII.GetBytes( item.Name );
				WriteUShort( (UInt16)encodedName.Length );			// file name length
				WriteUShort( 0 );									// extra field length
				WriteUShort( 0 );									// file comment length
				WriteUShort( 0 );									// disk number start
				WriteUShort( 0 );									// internal file attributes
				WriteUInt( 0 );										// external file attributes
				WriteUInt( item.Offset );							// relative offset of local header
				_stream.Write( encodedName, 0,	 encodedName.Length );	// file name
			}

			// size of central directory
			UInt32	size		= (UInt32)( _stream.Position - _offset );

			// write end of central directory record
			WriteUInt( 0x06054b50 );							// end of central directory signature
			WriteUShort( 0 );									// number of this disk
			WriteUShort( 0 );									// number of the disk with the start of the central directory
			// The count is cast to 16 bits, so it wraps above 65535 entries.
			WriteUShort( (UInt16)_items.Count );				// total number of entries in the central directory on this disk
			WriteUShort( (UInt16)_items.Count );				// total number of entries in the central directory
			WriteUInt( size );									// size of the central directory
			WriteUInt( _offset );								// offset of start of central directory with respect to the starting disk number
			WriteUShort( 0 );									// .ZIP file comment length
		}

		/// <summary>
		/// Little-endian: the low byte goes first. For example, 20 (0x0014) is written as 14 00.
		/// </summary>
		public void WriteUShort( UInt16 value )
		{
			byte	hi	= (byte)value;
			byte	lo	= (byte)( value >> 8 );

			_stream.WriteByte( hi );
			_stream.WriteByte( lo );
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Packs into the zip time/date field: year-1980 in 7 bits, then month, day, hour, minute
		/// and seconds/2. Years outside 1980..2107 are masked to 7 bits. Example: minute 45 gives
		/// 45&lt;&lt;5 = 1440, and second 31 gives 15.
		/// </summary>
		static private UInt32 PackDateTime( DateTime value )
		{
			UInt32	result	= ( (UInt32)( ( value.Year - 1980 ) & 0x07F ) << 25 )
							| ( (UInt32)( value.Month ) << 21 )
							| ( (UInt32)( value.Day ) << 16 )
							| ( (UInt32)( value.Hour ) << 11 )
							| ( (UInt32)( value.Minute ) << 5 )
							| ( (UInt32)( value.Second ) >> 1 );

			return result;
		}

		/// <summary>
		/// Little-endian. The signature 0x04034b50 comes out as 50 4B 03 04.
		/// </summary>
		private void WriteUInt( UInt32 value )
		{
			byte	b0	= (byte)value;
			byte	b1	= (byte)( value >> 8 );
			byte	b2	= (byte)( value >> 16 );
			byte	b3	= (byte)( value >> 24 );

			_stream.WriteByte( b0 );
			_stream.WriteByte( b1 );
			_stream.WriteByte( b2 );
			_stream.WriteByte( b3 );
		}

		#endregion

		#region Internal Classes

		private class Item
		{
			#region Fields

			string					_name;
			UInt32					_size;
			UInt32					_compressedSize;
			UInt32					_checksum;
			UInt32					_dateTime;
			UInt32					_offset;

			#endregion

			#region Properties

			public UInt32 Checksum
			{
				get { return _checksum; }
				set { _checksum = value; }
			}

			public UInt32 CompressedSize
			{
				get { return _compressedSize; }
				set { _compressedSize = value; }
			}

			public UInt32 DateTime
			{
				get { return _dateTime; }
				set { _dateTime = value; }
			}

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}

			public UInt32 Offset
			{
				get { return _offset; }
				set { _offset = value; }
			}

			public UInt32 Size
			{
				get { return _size; }
				set { _size = value; }
			}

			#endregion
		}

		/// <summary>
		/// The zip CRC-32, using the reflected polynomial 0xedb88320 and a 256-entry lookup table.
		/// </summary>
		private class Checksum
		{
			#region Fields

			static uint				Seed		= 0xffffffffU;
			UInt32					_value;

			#endregion

			#region Table

			static UInt32[]			Table;

			#endregion

			#region Construction

			/// <summary>
			/// Each table entry n is the CRC register after shifting byte n through eight rounds.
			/// The table is built once per process.
			/// </summary>
			static Checksum()
			{
				Table = new UInt32[256];

				for ( UInt32 n = 0; n < 256; n++ )
				{
					UInt32	c	= n;

					for ( int k = 8; k > 0; k-- )
					{
						if ( ( c & 1 ) == 1 )
							c = ( ( c & ( 0xfffffffeU ) ) >> 1 ) & ( 0x7fffffffU ) ^ 0xedb88320;
						else
							c = ( ( c & ( 0xfffffffeU ) ) >> 1 ) & ( 0x7fffffffU );
					}

					Table[ n ] = c;
				}
			}

			#endregion

			#region Properties

			public UInt32 Value
			{
				get { return _value; }
			}

			#endregion

			#region Methods

			public void Reset()
			{
				_value = 0;
			}

			public void Update( Stream stream )
			{
				// Inverts the register before and after the pass. After Reset, an empty stream
				// yields 0.
				_value ^= Seed;

				// Consumes bytes from the current position to Length and leaves the stream at its
				// end.
				for ( long p = stream.Position, l = stream.Length; p < l; p++ )
				{
					byte	b	= (byte)stream.ReadByte();
					_value =  Table[ ( _value ^ b ) & 0xff ] ^
					( _value >> 8 );
				}

				_value ^= Seed;
			}

			#endregion
		}

		#endregion
	}
}
