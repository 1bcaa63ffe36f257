namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Plain holder for one related part and its relationship; nothing is validated, so any field
	/// may be null.
	/// </summary>
	internal class RoundTripPartData
	{
        /// <summary>
        /// Gets or sets the content type.
        /// </summary>
        /// <value>The content type.</value>
		public string ContentType;

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
		public BinaryData Data;

        /// <summary>
        /// Gets or sets the part path.
        /// </summary>
        /// <value>The part path.</value>
		public string PartPath;

        /// <summary>
        /// Gets or sets the relationship id.
        /// </summary>
        /// <value>The relationship id.</value>
        public string RelationshipId;

        /// <summary>
        /// Gets or sets the type of the relationship.
        /// </summary>
        /// <value>The type of the relationship.</value>
		public string RelationshipType;
	}
}
