/*
 * Reads entries from a zip archive held in a stream: the archive is opened read-only at
 * construction, and entries are then looked up by relative path. GetStreamForEntry reports a
 * failure to the log and to an optional error block, then returns null.
 */
using System.IO.Compression;

namespace Infragistics
{
	public class ZipStreamReader
	{
		private ZipArchive _zipArchive;

		/// <summary>
		/// Initializing a zip file reader object instance.
		/// </summary>
		/// <param name="zipFileStream"></param>
		public ZipStreamReader(Stream zipFileStream)
		{            
			// ZipArchive keeps reading from this stream, so it must stay open and readable for as
			// long as entries are fetched.
			_zipArchive = new ZipArchive(zipFileStream, ZipArchiveMode.Read);
		}

		public bool ExistsEntry(string entryRelativePath)
		{
			return _zipArchive.GetEntry(entryRelativePath) != null;
		}

		public Stream GetStreamForEntry(string entryRelativePath, ErrorBlock errorBlock)
		{
			try
			{
				// A missing entry makes GetEntry return null, so Open throws and control lands in
				// the catch below.
				return _zipArchive.GetEntry(entryRelativePath).Open();
			}
			catch (Exception ex)
			{
				LoggerFactory.Instance.GetLogger().Error("GetStreamForEntry failed with exception: {}", ex);
				if (errorBlock != null)
				{
					errorBlock(CPError.CreateError(ex));
				}

				return null;
			}
		}
	}
}
