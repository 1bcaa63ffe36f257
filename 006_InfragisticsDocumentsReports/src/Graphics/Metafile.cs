using System;
using System.IO;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A vector picture in Windows Metafile (placeable WMF) format. It is played back onto the
	/// output graphics by the WMF reader; its size comes from the placeable header.
	/// </summary>
	public class Metafile : SealableBase
	{
		private byte[] _data;
		private MetafilePreferences _preferences;

		/// <summary>
		/// Loads the metafile from a file; the path is kept as Location and the metafile is not
		/// embedded by default.
		/// </summary>
		public Metafile(string source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			_data = File.ReadAllBytes(source);
			_preferences = new MetafilePreferences();
			_preferences.Location = source;
		}

		/// <summary>
		/// Reads the metafile from the stream, from its start; it is embedded by default.
		/// </summary>
		public Metafile(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}

			MemoryStream memory = new MemoryStream();
			stream.Position = 0;
			stream.CopyTo(memory);
			_data = memory.ToArray();
			_preferences = new MetafilePreferences();
			_preferences.Embed = true;
		}

		public MetafilePreferences Preferences
		{
			get { return _preferences; }
		}

		/// <summary>
		/// The size in points from the placeable header; zero when the data has no such header.
		/// </summary>
		public Size GetSize()
		{
			return new WMF.Metafile(new MemoryStream(_data, false)).GetSize();
		}

		/// <summary>
		/// Draws the metafile with its top left corner at (x, y), scaled by scale (1 is natural size).
		/// </summary>
		public void Playback(IGraphics graphics, float x, float y, float scale, IFontMapper fontMapper)
		{
			new WMF.Metafile(new MemoryStream(_data, false)).Playback(graphics, x, y, scale, fontMapper);
		}

		internal MemoryStream ToStream()
		{
			return new MemoryStream(_data, false);
		}

		public override void Seal()
		{
			base.Seal();
			_preferences.Seal();
		}
	}
}
