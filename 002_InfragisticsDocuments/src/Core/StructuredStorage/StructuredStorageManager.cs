using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Infragistics.Documents.Core.StructuredStorage
{
	/// <summary>
	/// Reads and writes an OLE compound file (MS-CFB): a tree of storages (directories) and
	/// streams (files). Paths separate storage names with '\'; names compare case-insensitively.
	/// When loading, the whole file is read from the stream at once. When saving, streams are
	/// added with <see cref="AddFile"/> and the file is written, version 3 with 512-byte sectors,
	/// when the manager is disposed.
	/// </summary>
	internal class StructuredStorageManager : IDisposable
	{
		#region Constants

		private static readonly byte[] Signature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

		private const uint FreeSector = 0xFFFFFFFF;
		private const uint EndOfChain = 0xFFFFFFFE;
		private const uint FatSector = 0xFFFFFFFD;
		private const uint DifatSector = 0xFFFFFFFC;
		private const uint NoStream = 0xFFFFFFFF;

		private const int SectorSize = 512;
		private const int MiniSectorSize = 64;
		private const int MiniStreamCutoff = 4096;
		private const int HeaderDifatCount = 109;
		private const int DirectoryEntrySize = 128;

		#endregion Constants

		#region Fields

		private readonly Stream _stream;
		private readonly bool _isLoading;
		private readonly Directory _rootDirectory = new Directory(null, "Root Entry");
		private bool _isDisposed;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// With isLoading true the compound file is read from the stream's current position;
		/// otherwise it is written there on Dispose.
		/// </summary>
		public StructuredStorageManager(Stream stream, bool isLoading)
		{
			_stream = stream;
			_isLoading = isLoading;

			if (isLoading)
				this.Load();
		}

		#endregion Constructor

		#region Public Members

		public Directory RootDirectory
		{
			get { return _rootDirectory; }
		}

		/// <summary>
		/// True when the stream, from its current position, starts with the compound file
		/// signature. The position is left where it was.
		/// </summary>
		public static bool IsStructuredStorageStream(Stream stream)
		{
			if (stream == null || stream.CanSeek == false || stream.Length - stream.Position < Signature.Length)
				return false;

			long position = stream.Position;
			byte[] buffer = new byte[Signature.Length];
			int read = stream.Read(buffer, 0, buffer.Length);
			stream.Position = position;

			if (read != buffer.Length)
				return false;

			for (int i = 0; i < Signature.Length; i++)
			{
				if (buffer[i] != Signature[i])
					return false;
			}

			return true;
		}

		/// <summary>
		/// A new stream over the contents of the stream at path, or null when there is none.
		/// </summary>
		public Stream GetFileStream(string path)
		{
			File file = this.Find(path) as File;
			if (file == null)
				return null;

			byte[] data = file.GetData();
			return new MemoryStream(data, 0, data.Length, false, true);
		}

		/// <summary>
		/// Adds a stream at path, creating the storages on the way, and returns the stream to write
		/// its contents to. An existing stream of that name is replaced.
		/// </summary>
		public Stream AddFile(string path)
		{
			string[] names = path.Split('\\');
			Directory directory = _rootDirectory;
			for (int i = 0; i < names.Length - 1; i++)
			{
				Directory child = directory.Find(names[i]) as Directory;
				if (child == null)
				{
					child = new Directory(directory, names[i]);
					directory.Add(child);
				}

				directory = child;
			}

			var file = new File(directory, names[names.Length - 1]);
			directory.Add(file);
			return file.Data;
		}

		public void Dispose()
		{
			if (_isDisposed)
				return;

			_isDisposed = true;

			if (_isLoading == false)
				this.Save();
		}

		#endregion Public Members

		#region Load

		private void Load()
		{
			byte[] file = CopyRemaining(_stream);
			if (file.Length < SectorSize)
				throw new InvalidDataException();

			for (int i = 0; i < Signature.Length; i++)
			{
				if (file[i] != Signature[i])
					throw new InvalidDataException();
			}

			int sectorShift = BitConverter.ToUInt16(file, 0x1E);
			int miniSectorShift = BitConverter.ToUInt16(file, 0x20);
			if (sectorShift != 9 && sectorShift != 12)
				throw new InvalidDataException();

			int sectorSize = 1 << sectorShift;
			int miniSectorSize = 1 << miniSectorShift;
			int fatSectorCount = BitConverter.ToInt32(file, 0x2C);
			uint firstDirectorySector = BitConverter.ToUInt32(file, 0x30);
			uint miniStreamCutoff = BitConverter.ToUInt32(file, 0x38);
			uint firstMiniFatSector = BitConverter.ToUInt32(file, 0x3C);
			uint firstDifatSector = BitConverter.ToUInt32(file, 0x44);

			Func<uint, int> sectorOffset = sector => (int)((sector + 1) * (long)sectorSize);

			// The FAT sectors are listed by the header's DIFAT, then by chained DIFAT sectors whose
			// last entry points at the next one.
			var fatSectors = new List<uint>();
			for (int i = 0; i < HeaderDifatCount && fatSectors.Count < fatSectorCount; i++)
				fatSectors.Add(BitConverter.ToUInt32(file, 0x4C + i * 4));

			int entriesPerSector = sectorSize / 4;
			for (uint difat = firstDifatSector; difat < DifatSector && fatSectors.Count < fatSectorCount;)
			{
				int offset = sectorOffset(difat);
				for (int i = 0; i < entriesPerSector - 1 && fatSectors.Count < fatSectorCount; i++)
					fatSectors.Add(BitConverter.ToUInt32(file, offset + i * 4));

				difat = BitConverter.ToUInt32(file, offset + (entriesPerSector - 1) * 4);
			}

			var fat = new uint[fatSectors.Count * entriesPerSector];
			for (int i = 0; i < fatSectors.Count; i++)
				Buffer.BlockCopy(file, sectorOffset(fatSectors[i]), fat, i * sectorSize, sectorSize);

			Func<uint, long, byte[]> readChain = (start, length) =>
			{
				var data = new MemoryStream();
				int guard = 0;
				for (uint sector = start; sector < DifatSector && (length < 0 || data.Length < length); sector = fat[sector])
				{
					if (++guard > fat.Length)
						throw new InvalidDataException();

					data.Write(file, sectorOffset(sector), Math.Min(sectorSize, file.Length - sectorOffset(sector)));
				}

				if (length >= 0)
					data.SetLength(length);

				return data.ToArray();
			};

			byte[] directory = readChain(firstDirectorySector, -1);
			int entryCount = directory.Length / DirectoryEntrySize;
			if (entryCount == 0)
				throw new InvalidDataException();

			byte[] miniFatBytes = firstMiniFatSector < DifatSector ? readChain(firstMiniFatSector, -1) : new byte[0];
			var miniFat = new uint[miniFatBytes.Length / 4];
			Buffer.BlockCopy(miniFatBytes, 0, miniFat, 0, miniFat.Length * 4);

			// The root entry's sectors hold the mini stream, where streams below the cutoff live.
			byte[] miniStream = readChain(BitConverter.ToUInt32(directory, 0x74), (long)BitConverter.ToUInt64(directory, 0x78));

			Func<uint, long, byte[]> readMiniChain = (start, length) =>
			{
				var data = new byte[length];
				int written = 0;
				int guard = 0;
				for (uint sector = start; sector < DifatSector && written < length; sector = miniFat[sector])
				{
					if (++guard > miniFat.Length)
						throw new InvalidDataException();

					int count = (int)Math.Min(miniSectorSize, length - written);
					Buffer.BlockCopy(miniStream, (int)sector * miniSectorSize, data, written, count);
					written += count;
				}

				return data;
			};

			var visited = new bool[entryCount];
			Action<Directory, uint> addSiblings = null;
			addSiblings = (parent, entry) =>
			{
				if (entry >= entryCount || visited[entry])
					return;

				visited[entry] = true;
				int offset = (int)entry * DirectoryEntrySize;
				int nameLength = Math.Max(0, Math.Min(64, (int)BitConverter.ToUInt16(directory, offset + 0x40)) - 2);
				string name = Encoding.Unicode.GetString(directory, offset, nameLength);
				byte type = directory[offset + 0x42];

				addSiblings(parent, BitConverter.ToUInt32(directory, offset + 0x44));

				if (type == 1)
				{
					var storage = new Directory(parent, name);
					parent.Add(storage);
					addSiblings(storage, BitConverter.ToUInt32(directory, offset + 0x4C));
				}
				else if (type == 2)
				{
					uint start = BitConverter.ToUInt32(directory, offset + 0x74);
					long size = (long)BitConverter.ToUInt64(directory, offset + 0x78);
					if (sectorSize == SectorSize)
						size &= 0xFFFFFFFF;

					byte[] data = size < miniStreamCutoff ? readMiniChain(start, size) : readChain(start, size);
					parent.Add(new File(parent, name, data));
				}

				addSiblings(parent, BitConverter.ToUInt32(directory, offset + 0x48));
			};

			visited[0] = true;
			addSiblings(_rootDirectory, BitConverter.ToUInt32(directory, 0x4C));
		}

		private static byte[] CopyRemaining(Stream stream)
		{
			using (var copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				return copy.ToArray();
			}
		}

		#endregion Load

		#region Save

		private void Save()
		{
			// Every entry gets its place in the directory: the root first, then each storage's
			// children in tree order.
			var entries = new List<Entry> { _rootDirectory };
			AddEntries(_rootDirectory, entries);

			var sectors = new List<uint>();          // the FAT, one value per sector
			var body = new MemoryStream();           // the sectors after the header

			// Streams below the cutoff are packed into the mini stream in 64-byte sectors.
			var miniFat = new List<uint>();
			var miniStream = new MemoryStream();
			foreach (Entry entry in entries)
			{
				File file = entry as File;
				if (file == null)
					continue;

				byte[] data = file.GetData();
				if (data.Length >= MiniStreamCutoff)
				{
					file.StartSector = WriteChain(data, sectors, body);
				}
				else if (data.Length == 0)
				{
					file.StartSector = EndOfChain;
				}
				else
				{
					file.StartSector = (uint)miniFat.Count;
					int count = (data.Length + MiniSectorSize - 1) / MiniSectorSize;
					for (int i = 0; i < count; i++)
						miniFat.Add(i == count - 1 ? EndOfChain : (uint)(miniFat.Count + 1));

					miniStream.Write(data, 0, data.Length);
					miniStream.SetLength(miniFat.Count * MiniSectorSize);
					miniStream.Position = miniStream.Length;
				}
			}

			_rootDirectory.StartSector = miniStream.Length == 0 ? EndOfChain : WriteChain(miniStream.ToArray(), sectors, body);
			_rootDirectory.Size = miniStream.Length;

			byte[] miniFatBytes = ToBytes(miniFat);
			uint firstMiniFatSector = miniFat.Count == 0 ? EndOfChain : WriteChain(miniFatBytes, sectors, body);

			byte[] directory = new byte[((entries.Count + 3) / 4) * SectorSize];
			for (int i = entries.Count; i < directory.Length / DirectoryEntrySize; i++)
				WriteEmptyEntry(directory, i * DirectoryEntrySize);

			for (int i = 0; i < entries.Count; i++)
				WriteEntry(entries[i], directory, i * DirectoryEntrySize);

			uint firstDirectorySector = WriteChain(directory, sectors, body);

			// The FAT sectors hold the FAT, themselves and the DIFAT sectors, so their count is
			// found by growing it until everything fits.
			int entriesPerSector = SectorSize / 4;
			int fatCount = 0, difatCount = 0;
			while (true)
			{
				int total = sectors.Count + fatCount + difatCount;
				int neededFat = (total + entriesPerSector - 1) / entriesPerSector;
				int neededDifat = neededFat <= HeaderDifatCount ? 0 : (neededFat - HeaderDifatCount + entriesPerSector - 2) / (entriesPerSector - 1);
				if (neededFat == fatCount && neededDifat == difatCount)
					break;

				fatCount = neededFat;
				difatCount = neededDifat;
			}

			uint firstFatSector = (uint)sectors.Count;
			for (int i = 0; i < fatCount; i++)
				sectors.Add(FatSector);

			uint firstDifatSector = difatCount == 0 ? EndOfChain : (uint)sectors.Count;
			for (int i = 0; i < difatCount; i++)
				sectors.Add(DifatSector);

			while (sectors.Count % entriesPerSector != 0)
				sectors.Add(FreeSector);

			byte[] header = new byte[SectorSize];
			Buffer.BlockCopy(Signature, 0, header, 0, Signature.Length);
			PutUInt16(header, 0x18, 0x003E);
			PutUInt16(header, 0x1A, 0x0003);
			PutUInt16(header, 0x1C, 0xFFFE);
			PutUInt16(header, 0x1E, 9);
			PutUInt16(header, 0x20, 6);
			PutUInt32(header, 0x2C, (uint)fatCount);
			PutUInt32(header, 0x30, firstDirectorySector);
			PutUInt32(header, 0x38, MiniStreamCutoff);
			PutUInt32(header, 0x3C, firstMiniFatSector);
			PutUInt32(header, 0x40, (uint)((miniFatBytes.Length + SectorSize - 1) / SectorSize));
			PutUInt32(header, 0x44, firstDifatSector);
			PutUInt32(header, 0x48, (uint)difatCount);
			for (int i = 0; i < HeaderDifatCount; i++)
				PutUInt32(header, 0x4C + i * 4, i < fatCount ? firstFatSector + (uint)i : FreeSector);

			_stream.Write(header, 0, header.Length);
			body.Position = 0;
			body.CopyTo(_stream);

			byte[] fat = ToBytes(sectors);
			_stream.Write(fat, 0, fatCount * SectorSize);

			// Each DIFAT sector lists 127 more FAT sectors and ends with the next DIFAT sector.
			int listed = HeaderDifatCount;
			for (int d = 0; d < difatCount; d++)
			{
				byte[] difat = new byte[SectorSize];
				for (int i = 0; i < entriesPerSector - 1; i++, listed++)
					PutUInt32(difat, i * 4, listed < fatCount ? firstFatSector + (uint)listed : FreeSector);

				PutUInt32(difat, SectorSize - 4, d == difatCount - 1 ? EndOfChain : firstDifatSector + (uint)d + 1);
				_stream.Write(difat, 0, difat.Length);
			}

			_stream.Flush();
		}

		/// <summary>
		/// Adds the children of the storage to the list and links them as a binary tree sorted as
		/// the format asks: shorter names first, then by upper-case name.
		/// </summary>
		private static void AddEntries(Directory directory, List<Entry> entries)
		{
			var children = new List<Entry>(directory.Children);
			children.Sort((a, b) => a.Name.Length != b.Name.Length
				? a.Name.Length.CompareTo(b.Name.Length)
				: string.CompareOrdinal(a.Name.ToUpperInvariant(), b.Name.ToUpperInvariant()));

			foreach (Entry child in children)
			{
				child.Index = (uint)entries.Count;
				entries.Add(child);
			}

			directory.ChildIndex = LinkTree(children, 0, children.Count - 1);

			foreach (Entry child in children)
			{
				Directory storage = child as Directory;
				if (storage != null)
					AddEntries(storage, entries);
			}
		}

		private static uint LinkTree(List<Entry> sorted, int first, int last)
		{
			if (first > last)
				return NoStream;

			int middle = (first + last) / 2;
			Entry entry = sorted[middle];
			entry.LeftIndex = LinkTree(sorted, first, middle - 1);
			entry.RightIndex = LinkTree(sorted, middle + 1, last);
			return entry.Index;
		}

		private static uint WriteChain(byte[] data, List<uint> sectors, MemoryStream body)
		{
			uint first = (uint)sectors.Count;
			int count = Math.Max(1, (data.Length + SectorSize - 1) / SectorSize);
			for (int i = 0; i < count; i++)
				sectors.Add(i == count - 1 ? EndOfChain : (uint)sectors.Count + 1);

			body.Write(data, 0, data.Length);
			body.Write(new byte[count * SectorSize - data.Length], 0, count * SectorSize - data.Length);
			return first;
		}

		private static void WriteEntry(Entry entry, byte[] directory, int offset)
		{
			byte[] name = Encoding.Unicode.GetBytes(entry.Name.Length > 31 ? entry.Name.Substring(0, 31) : entry.Name);
			Buffer.BlockCopy(name, 0, directory, offset, name.Length);
			PutUInt16(directory, offset + 0x40, (ushort)(name.Length + 2));
			directory[offset + 0x42] = (byte)(entry == entry.Root ? 5 : entry is Directory ? 1 : 2);
			directory[offset + 0x43] = 1; // black
			PutUInt32(directory, offset + 0x44, entry.LeftIndex);
			PutUInt32(directory, offset + 0x48, entry.RightIndex);
			Directory storage = entry as Directory;
			PutUInt32(directory, offset + 0x4C, storage != null ? storage.ChildIndex : NoStream);
			PutUInt32(directory, offset + 0x74, entry.StartSector);
			long size = entry is File ? ((File)entry).GetData().Length : entry.Size;
			PutUInt32(directory, offset + 0x78, (uint)size);
		}

		private static void WriteEmptyEntry(byte[] directory, int offset)
		{
			PutUInt32(directory, offset + 0x44, NoStream);
			PutUInt32(directory, offset + 0x48, NoStream);
			PutUInt32(directory, offset + 0x4C, NoStream);
		}

		private static byte[] ToBytes(List<uint> values)
		{
			byte[] bytes = new byte[values.Count * 4];
			for (int i = 0; i < values.Count; i++)
				PutUInt32(bytes, i * 4, values[i]);

			return bytes;
		}

		private static void PutUInt16(byte[] buffer, int offset, ushort value)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
		}

		private static void PutUInt32(byte[] buffer, int offset, uint value)
		{
			for (int i = 0; i < 4; i++)
				buffer[offset + i] = (byte)(value >> (8 * i));
		}

		#endregion Save

		#region Find

		private Entry Find(string path)
		{
			Entry entry = _rootDirectory;
			foreach (string name in path.Split('\\'))
			{
				Directory directory = entry as Directory;
				if (directory == null)
					return null;

				entry = directory.Find(name);
				if (entry == null)
					return null;
			}

			return entry;
		}

		#endregion Find

		#region Entry classes

		/// <summary>
		/// A storage or a stream of the compound file.
		/// </summary>
		internal abstract class Entry
		{
			protected Entry(Directory parent, string name)
			{
				this.Parent = parent;
				this.Name = name;
				this.LeftIndex = NoStream;
				this.RightIndex = NoStream;
			}

			public string Name { get; private set; }

			public Directory Parent { get; private set; }

			internal Entry Root
			{
				get { return this.Parent == null ? this : this.Parent.Root; }
			}

			internal uint Index;
			internal uint LeftIndex;
			internal uint RightIndex;
			internal uint StartSector;
			internal long Size;
		}

		/// <summary>
		/// A storage: a directory of storages and streams.
		/// </summary>
		internal class Directory : Entry
		{
			private readonly List<Entry> _children = new List<Entry>();

			internal Directory(Directory parent, string name)
				: base(parent, name)
			{
			}

			public IList<Entry> Children
			{
				get { return _children; }
			}

			internal uint ChildIndex = NoStream;

			public Entry Find(string name)
			{
				foreach (Entry child in _children)
				{
					if (string.Equals(child.Name, name, StringComparison.OrdinalIgnoreCase))
						return child;
				}

				return null;
			}

			internal void Add(Entry entry)
			{
				Entry existing = this.Find(entry.Name);
				if (existing != null)
					_children.Remove(existing);

				_children.Add(entry);
			}
		}

		/// <summary>
		/// A stream: a named run of bytes.
		/// </summary>
		internal class File : Entry
		{
			private readonly byte[] _loadedData;

			internal File(Directory parent, string name)
				: base(parent, name)
			{
				this.Data = new MemoryStream();
			}

			internal File(Directory parent, string name, byte[] data)
				: base(parent, name)
			{
				_loadedData = data;
			}

			internal MemoryStream Data { get; private set; }

			/// <summary>
			/// The contents; for an added stream, what has been written to it so far.
			/// </summary>
			public byte[] GetData()
			{
				return _loadedData ?? this.Data.ToArray();
			}
		}

		#endregion Entry classes
	}
}
