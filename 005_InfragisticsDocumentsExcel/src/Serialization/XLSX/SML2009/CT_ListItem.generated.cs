namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;listItem&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_ListItem
	{

		#region Private Members

        /// <summary>
        /// Holds the val attribute; null means the attribute was absent on read and is left out on
        /// write.
        /// </summary>
        private System.String valField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		/// <summary>
		/// An optional attribute that provides the value from the list item when XML is written out.
		/// </summary>
		public System.String Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		/// <summary>
		/// Reads only the val attribute of the current element; any other attribute is skipped by
		/// the switch without error.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out System.String val )
		{
            // Starts as null so an element without val reports no value rather than an empty
            // string.
            val = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "val":
						val = ( System.String )attr.Value;
                        break;
                        


				}
			}
                    }

		/// <summary>
		/// Opens the element but does not close it, so the caller must write any children and then
		/// end the element.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, System.String val )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// A null val writes no attribute at all, while an empty string is still written as an
			// attribute.
			if ( val != null )
			{
				qName = "val";
				strValue = val;
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
