/*
 * Pairs the name attribute of a slicerStyle element with a list of style element objects. Read
 * scans the current element's attributes and returns the name through an out parameter, or null
 * when it is absent. Write opens the named element and writes name only when it is non-null. The
 * SlicerStyleElements list is held here but handled by neither method.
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
	/// This class represents the &lt;slicerStyle&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_SlicerStyle
	{
		public CT_SlicerStyle()
		{
		}

		#region Private Members

        /// <summary>
        /// Starts null; this class never creates the list.
        /// </summary>
        private System.Collections.Generic.List<CT_SlicerStyleElement> slicerStyleElementsField;
        private System.String nameField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		public System.Collections.Generic.List<CT_SlicerStyleElement> SlicerStyleElements
		{
			get { return this.slicerStyleElementsField; }
			set { this.slicerStyleElementsField = value; }
		}

		/// <summary>
		/// The name of the slicer.
		/// </summary>
		public System.String Name
		{
			get { return this.nameField; }
			set { this.nameField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out System.String name )
		{
            // Null stands for a missing name attribute; a match below replaces it.
            name = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Any attribute other than name is skipped, and a repeated name keeps the last
				// value.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "name":
						name = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// name has no default value, so callers must pass it even when it is null.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String name )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// A null name writes no attribute, leaving the element started with none; an empty
			// string still writes one.
			if ( name != null )
			{
				qName = "name";
				strValue = name;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
