/*
 * An abstract kind of height; the layout code switches on Type and casts to the matching subclass.
 */
namespace Infragistics.Documents.Reports.Report {

	public abstract class Height {

		internal abstract HeightType Type
		{
			get;
		}
	}
}
