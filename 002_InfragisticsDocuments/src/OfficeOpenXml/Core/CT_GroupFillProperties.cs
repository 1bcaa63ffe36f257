using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element specifies the group fill properties for a shape.   (i.e. When a shape is a part of a group shape, the attributes of the group fill are extracted from the shape.)
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_GroupFillProperties : IEG_FillProperties, ISaveToXLSX
	{
		#region Internal Properties
		/// <summary>
		/// Not written by Save, which emits only an empty element.
		/// </summary>
		internal ISaveToXLSX Fill { get; set; }

		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/grpFill"; }
		}

		#endregion


		#region IEG_FillProperties Members

		/// <summary>
		/// Routes to the group-fill visitor overload.
		/// </summary>
		TResult IEG_FillProperties.Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_GroupFillProperties( this, argument );
		}

		#endregion //IEG_FillProperties Members
		#region ISaveToXLSX Members

		/// <summary>
		/// Group fill takes no attributes or children, so the element is always written empty.
		/// </summary>
		void ISaveToXLSX.Save( XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager )
		{
			writer.WriteStartElement( elementName );
			writer.WriteEndElement();
		}
		#endregion

	}
}
