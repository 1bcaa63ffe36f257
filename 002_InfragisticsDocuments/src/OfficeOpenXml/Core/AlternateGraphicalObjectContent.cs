using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element allows for the definition of alternate content. The set of choices allows specification of alternate XML representations.
	/// The Fallback child element is the content to be used if the application can interpret none of the Choice content.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class AlternateGraphicalObjectContent : IGraphicalObjectContent
	{
		#region Public Properties
		/// <summary>
		/// Choice Content
		/// </summary>
		/// <value>
		/// A tuple that contains an array of xml namespaces (XmlNamespaceDefinitionBase[]) and intended alternate representation of the element for any application which supports the given namespaces (IGraphicalObjectContent).
		/// </value>
		public List<Tuple<XmlNamespaceDefinitionBase[], IGraphicalObjectContent>> ChoicesByRequiredNamespaces { get; set; }

		/// <summary>
		/// Fallback
		/// </summary>
		/// <value>
		/// <see cref="IGraphicalObjectContent">Content</see> to fall back to if the application cannot consume any of the Choice content.
		/// </value>
		public IGraphicalObjectContent FallbackContent { get; set; }

		#endregion //Public Properties

		#region IGraphicalObjectContent Members

		/// <summary>
		/// Double dispatch: the visitor's AlternateContent overload handles this content.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>( IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitAlternateGraphicalObjectContent( this, argument );
		}

		/// <summary>
		/// Always the markup-compatibility AlternateContent name, whatever the manager, because
		/// this element is not part of the DrawingML namespace.
		/// </summary>
		string IGraphicalObjectContent.GetStrictElementName( OfficeDocumentManager manager )
		{
			return "http://schemas.openxmlformats.org/markup-compatibility/2006/AlternateContent";
		}

		#endregion //IGraphicalObjectContent Members

	}

}
