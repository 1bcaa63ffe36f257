/*
 * An immutable pair of attribute name and value. The name comes either from a prefix, namespace
 * URI and local name, or from an existing QualifiedNameInfo. ToString renders it as name="value".
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal struct AttributeValue
	{
		#region Public Constructors
		public AttributeValue( string prefix, string namespaceURI, string localName, string value )
		{
			this.AttributeName = new QualifiedNameInfo( prefix, namespaceURI, localName );
			this.Value = value;
		}

		public AttributeValue( QualifiedNameInfo attributeName, string value )
		{
			this.AttributeName = attributeName;
			this.Value = value;
		}
		#endregion Public Constructors

		#region Public Methods
		public override string ToString()
		{
			return this.AttributeName.ToString() + "=\"" + this.Value + "\"";
		}
		#endregion Public Methods

		#region Public Properties
		/// <summary>
		/// Emptiness depends only on the name; the value is not checked.
		/// </summary>
		public bool IsEmpty { get { return this.AttributeName.IsEmpty; } }
		#endregion Public Properties

		#region Public Fields

		public readonly QualifiedNameInfo AttributeName;
		public readonly string Value;

		#endregion Public Fields

		#region Public Properties
		/// <summary>
		/// True only when the attribute is in the XMLNS namespace and either its local name or its
		/// prefix is xmlns. This covers both the default form xmlns="..." and the prefixed form
		/// xmlns:p="...".
		/// </summary>
		public bool IsNamespaceDeclaration
		{
			get
			{
				if ( "http://www.w3.org/2000/xmlns/" == this.AttributeName.NamespaceURI )
				{
					if ( "xmlns" == this.AttributeName.LocalName
						||
						"xmlns" == this.AttributeName.Prefix
						)
						return true;
				}

				return false;
			}
		}
		#endregion Public Properties
	}
}
