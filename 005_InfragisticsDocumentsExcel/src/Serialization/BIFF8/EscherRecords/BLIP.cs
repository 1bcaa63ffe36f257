using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>Helpers for the pictures (BLIPs) of Office Drawing data.</summary>
	internal static class BLIP
	{
		/// <summary>
		/// Writes a metafile as EMF when the platform can. GDI+ has no EMF encoder, so unless the
		/// metafile can be saved in its own format this returns false and the caller writes the
		/// picture as PNG instead.
		/// </summary>
		public static bool TrySaveEmfFile(Metafile metafile, Stream stream)
		{
			if (metafile == null || stream == null)
				return false;

			try
			{
				using (MemoryStream buffer = new MemoryStream())
				{
					metafile.Save(buffer, ImageFormat.Emf);

					// GDI+ falls back to PNG for formats it can't encode; only real EMF data
					// (an EMR_HEADER record, type 1, with the " EMF" signature at offset 40) counts.
					byte[] data = buffer.ToArray();
					if (data.Length < 44 || BitConverter.ToUInt32(data, 0) != 1 || BitConverter.ToUInt32(data, 40) != 0x464D4520)
						return false;

					stream.Write(data, 0, data.Length);
					return true;
				}
			}
			catch (Exception ex) when (ex is ExternalException || ex is ArgumentException || ex is PlatformNotSupportedException || ex is TypeInitializationException)
			{
				return false;
			}
		}
	}
}
