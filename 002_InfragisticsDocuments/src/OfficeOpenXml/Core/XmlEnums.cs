namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// What the reader does with an element that no callback is registered for.
	/// </summary>
	internal enum UnknownElementAction
	{
		/// <summary>Skip the element and its descendants.</summary>
		Ignore,
		/// <summary>Keep the element's outer XML for the part manager.</summary>
		CacheXml,
		/// <summary>Keep the element's names, attributes and values as a structure for the part manager.</summary>
		CacheStructure,
		/// <summary>Read the element's children as if it were known.</summary>
		LoadChildrenNormally,
	}

	/// <summary>
	/// How much of a round-tripped element a part manager wrote itself.
	/// </summary>
	internal enum OverwriteRoundTripDataResult
	{
		NothingWritten,
		ElementStartWritten,
		ElementAndDescendantsWritten,
	}
}
