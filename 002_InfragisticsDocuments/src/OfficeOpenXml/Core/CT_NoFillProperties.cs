/*
 * A data-less no-fill marker that serves as either a shape fill or a line fill, and that can write
 * itself as an empty element.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_NoFillProperties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_NoFillProperties : IEG_FillProperties, IEG_LineFillProperties, ISaveToXLSX
	{
		#region IEG_FillProperties Members

		/// <summary>
		/// Both Accept implementations call a VisitCT_NoFillProperties overload, each on its own
		/// visitor type, so one instance can stand in either role.
		/// </summary>
		TResult IEG_FillProperties.Accept<TArg, TResult>( IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_NoFillProperties( this, argument );
		}

		#endregion //IEG_FillProperties Members

		#region IEG_LineFillProperties Members

		TResult IEG_LineFillProperties.Accept<TArg, TResult>( IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_NoFillProperties( this, argument );
		}

		#endregion //IEG_LineFillProperties Members
		#region ISaveToXLSX Members

		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/noFill"; }
		}

		/// <summary>
		/// Writes only a start tag and an end tag under the name the caller passes; there are no
		/// attributes or children to emit.
		/// </summary>
		void ISaveToXLSX.Save( XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager )
		{
			writer.WriteStartElement( elementName );
			writer.WriteEndElement();
		}
		#endregion

	}
}
