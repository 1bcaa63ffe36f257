/*
 * Base type that holds the namespace context it was created with.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	internal class CT_CommonTypeBase
	{
		public CT_CommonTypeBase(ElementNamespaceContext context)
		{
			this.Context = context;
		}

		public ElementNamespaceContext Context
		{
			get;
			private set;
		}
	}
}
