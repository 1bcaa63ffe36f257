namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Marks a cached collection, or an owner of one, whose elements the collection creates itself.
	/// </summary>
	internal interface IGenericCachedCollectionEx
	{
	}
}
