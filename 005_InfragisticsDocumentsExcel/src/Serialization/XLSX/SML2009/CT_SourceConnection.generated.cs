/*
 * Moves the single name attribute of a sourceConnection element between XML and a string. Read
 * returns the name through an out parameter, or null when the current element lacks it. Write
 * opens the named element and writes name only when it is non-null. The Name property stores the
 * value between those steps.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;sourceConnection&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_SourceConnection
	{

		#region Private Members

        private System.String nameField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		/// <summary>
		/// This attribute specifies to which connection this cache is linked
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
            // Null means no name attribute was found; a later match replaces it.
            name = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Attributes other than name are skipped; if name repeats, the last value wins.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "name":
						// The value is kept as the raw attribute text, with no trimming or
						// validation.
						name = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String name )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// Null omits the attribute, but the element is still started, so it is written with no
			// attributes.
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
