/*
 * Models one border edge as an optional color and an optional style. As with the border flags,
 * Read and Write are static: Read pulls the style attribute off the part manager's current element
 * into an out value, and Write emits a start tag carrying it. The color is not handled by Read or
 * Write; it is assigned through SetProperty under the Color property id.
 */
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_BorderPr : ISupportSetProperty
	{
		public CT_BorderPr()
		{
        }

        #region Properties

        public ColorInfo Color
        {
            get; set;
        }

        public ST_BorderStyle? Style
        {
            get; set;
        }
        #endregion //Properties

        #region Read/Write

        internal static void Read(XmlPartManagerBase partManager, 
            out ST_BorderStyle? style)
        {
            style = null;

            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string localName;
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                localName = qualifiedName.GetStrictQualifiedName(partManager.DocumentManager);
                // Only an attribute whose strict qualified name is "style" is used. Other
                // attributes are ignored, style stays null when the attribute is missing, and a
                // repeated attribute leaves the last value.
                switch (localName)
                {
					case "style":
						// The zero value default(ST_BorderStyle) is passed as the parser's second
						// argument, and whatever the parser returns is stored, which makes style
						// non-null.
						style = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_BorderStyle>(attribute.Value,
                                default(ST_BorderStyle));
						break;
                }
            }
        }
        
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BorderStyle? style = null)
        {
            // start the element
            partManager.XmlWriteManager.WriteStartElement(elementName, null);

            string value = null;
			string name = null;

            #region StartElementAttributes

			// A null style writes a bare start tag; the tag is not closed in this method.
			if ( style != null )
			{
				name = "style";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BorderStyle>( style.Value );
				partManager.XmlWriteManager.WriteAttribute(name, value);
			}

            #endregion //StartElementAttributes			
        }

		#endregion //Read/Write

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch( propId )
			{
				// A value that is not a ColorInfo stores null; other ids are ignored.
				case ElementPropertyIds.Color:
					this.Color = value as ColorInfo;
					break;
			}
		}

		#endregion
		#region Base Overrides

        /// <summary>
        /// Returns string representation of this object instance
        /// </summary>
        /// <returns>Returns <see cref="Type.Name"/> property of Type instance which was used to call this method or base.ToString() if Type cannot be obtained.</returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return ( type != null ) ? type.Name : base.ToString();
		}

		#endregion //Base Overrides
	}
}
