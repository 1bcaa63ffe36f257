namespace Infragistics.Documents.Core
{
	/// <summary>
	/// An object that can make a copy of itself which shares its referenced objects.
	/// </summary>
	internal interface IShallowCloneable
	{
		IShallowCloneable CloneShallow();
	}
}
