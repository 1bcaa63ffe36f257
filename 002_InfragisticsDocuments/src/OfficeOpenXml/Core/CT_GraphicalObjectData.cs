using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element specifies the definition of a DrawingML object.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GraphicalObjectData : IShapesOwner
	{
		#region Private fields
		/// <summary>
		/// Created lazily by the getter; the setter may store null, and the next get replaces it
		/// with a new empty list.
		/// </summary>
		private List<Tuple<string, object>> _contentByStrictElementName;
		#endregion //Private fields

		#region Public Properties
		/// <summary>
		/// Any element from a non-DrawingML namespace
		/// </summary>
		/// <remarks>
		/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
		/// </remarks>
		public List<Tuple<string, object>> ContentByStrictElementName
		{
			get
			{
				if ( this._contentByStrictElementName == null )
				{
					this._contentByStrictElementName = new List<Tuple<string, object>>();
				}

				return this._contentByStrictElementName;
			}
			set
			{
				this._contentByStrictElementName = value;
			}
		}

		/// <summary>
		/// uri
		/// </summary>
		/// <remarks>
		/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
		/// </remarks>
		public string Uri { get; set; }

		#endregion // Public Properties

		#region IShapesOwner Members

		/// <summary>
		/// Records each shape under its strict element name so that mixed content types keep their
		/// order.
		/// </summary>
		void IShapesOwner.AddShape( OfficeDocumentManager manager, IGraphicalObjectContent content )
		{
			this.ContentByStrictElementName.Add( Tuple.Create( content.GetStrictElementName( manager ), (object)content ) );
		}

		#endregion //IShapesOwner Members
	}
}
