using System.Collections.Generic;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Stores the round trip controls and their relationships
	/// </summary>
	internal class RoundTripControlData
	{
		/// <summary>
		/// Relationships of this control's part; the list starts empty and is filled after
		/// construction.
		/// </summary>
		internal readonly List<RoundTripPartData> Relationships = new List<RoundTripPartData>();

		internal byte[] XmlData;
        /// <summary>
        /// Gets or sets the content type.
        /// </summary>
        /// <value>The content type.</value>
		public string ContentType;

		/// <summary>
		/// Used by the anchor as a flag that it has consumed this control.
		/// </summary>
		public bool HasBeenConsumed;

        /// <summary>
        /// Gets or sets the part path.
        /// </summary>
        /// <value>The part path.</value>
		public string PartPath;

		/// <summary>
		/// The array is stored as given, and all fields stay writable after construction.
		/// </summary>
		internal RoundTripControlData(string contentType, string partPath, byte[] xmlData)
		{
			ContentType = contentType;
			PartPath = partPath;
			XmlData = xmlData;
		}
	}
}
