/*
 * Holds the defaultSlicerStyle attribute of a slicerStyles element next to a list of slicer style
 * objects. Read looks through the current element's attributes and returns defaultSlicerStyle as a
 * string, or null when it is absent. Write starts the named element and adds the attribute only
 * when given a non-null string. The SlicerStyle list is kept here but neither method reads or
 * writes it.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;
    using System.Collections.Generic;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;slicerStyles&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_SlicerStyles
	{
		public CT_SlicerStyles()
		{
		}

		#region Private Members

        /// <summary>
        /// Starts null; nothing in this class allocates it.
        /// </summary>
        private System.Collections.Generic.List<CT_SlicerStyle> slicerStyleField;
        private System.String defaultSlicerStyleField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		public System.Collections.Generic.List<CT_SlicerStyle> SlicerStyle
		{
			get { return this.slicerStyleField; }
			set { this.slicerStyleField = value; }
		}

		/// <summary>
		/// An optional member that specifies the name of the default slicer style.
		/// </summary>
		public System.String DefaultSlicerStyle
		{
			get { return this.defaultSlicerStyleField; }
			set { this.defaultSlicerStyleField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out System.String defaultSlicerStyle )
		{
            // Null here means the element named no default style.
            defaultSlicerStyle = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// The comparison is against the plain name "defaultSlicerStyle"; other attributes
				// fall through with no effect, and a repeat keeps the last value.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "defaultSlicerStyle":
						// The text is kept as is, with no check that a style of that name exists
						// in the SlicerStyle list.
						defaultSlicerStyle = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// defaultSlicerStyle has no default value, so callers pass null explicitly to leave it
		/// out.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String defaultSlicerStyle )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// Null skips the attribute, matching Read's null for an absent one; an empty string is
			// still written.
			if ( defaultSlicerStyle != null )
			{
				qName = "defaultSlicerStyle";
				strValue = defaultSlicerStyle;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
