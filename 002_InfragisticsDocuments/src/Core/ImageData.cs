using System.IO;
using Infragistics.Imaging;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Information about an image.
	/// </summary>
	internal class ImageData
	{
		#region Private Members

		// Data for the image.
		private readonly byte[] _data;

		// Format of the image.
		private readonly ImageFormat _format;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="format">Format of the image.</param>
		/// <param name="data">Data for the image.</param>
		public ImageData(ImageFormat format, byte[] data)
		{
			// The array is kept without copying, so later changes by the caller show up in Data.
			_data = data;
			_format = format;
		}		
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="format">Format of the image.</param>
		/// <param name="stream">Stream holding the data for the image.</param>
		public ImageData(ImageFormat format, Stream stream)
		{
			_format = format;
		    // The stream is read into an array here; the instance keeps no reference to the
		    // stream.
		    _data = Utilities.StreamToArray(stream);
		}
		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the bytes of the image.
		/// </summary>
		public byte[] Data { get { return _data; } }

		/// <summary>
		/// Gets the format of the image.
		/// </summary>
		public ImageFormat Format { get { return _format; } }

		/// <summary>
		/// Used to tag the image with some generic object.
		/// </summary>
		public object Tag { get; set; }

		#endregion Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Saves the image to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to recieve image.</param>
		public void Save(Stream stream)
		{
            // Writes the whole buffer; the stream is neither flushed nor closed here.
            stream.Write( _data, 0, _data.Length );
		}

		#endregion // Public Methods

		#endregion // Methods
	}
}
