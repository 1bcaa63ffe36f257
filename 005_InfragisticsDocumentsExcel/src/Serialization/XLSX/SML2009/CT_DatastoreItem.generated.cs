namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;datastoreItem&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_DatastoreItem
	{
		public CT_DatastoreItem()
		{
		}

		#region Private Members

        /// <summary>
        /// Stays null unless a caller assigns an extension list.
        /// </summary>
        private CT_ExtensionList extLstField = null;
        private System.String idField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

        /// <summary>
        /// This class represents the &lt;ext&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.This element in declared with a cardinality of [0, 1] in its parent element which is located in the  &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace
        /// </summary>
        public CT_ExtensionList ExtLst
        {
            get { return this.extLstField; }
            set { this.extLstField = value; }
        }

		/// <summary>
		/// An optional attribute that specifies the unique identifier for the item in the cache's datastore
		/// </summary>
		public System.String Id
		{
			get { return this.idField; }
			set { this.idField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Reads only the id attribute of the current element; unknown attributes are ignored.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out System.String id )
		{
            // Null marks a missing id, which keeps it distinct from an id that is present but
            // empty.
            id = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "id":
						id = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// Leaves the element open, so the caller writes the extension list child and then closes
		/// the element.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String id )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// The id attribute is emitted only when it is set; a null id produces an element with
			// no attributes.
			if ( id != null )
			{
				qName = "id";
				strValue = id;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
