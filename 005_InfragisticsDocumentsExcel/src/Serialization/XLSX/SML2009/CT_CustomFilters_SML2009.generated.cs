/*
 * Carries the "and" flag of a customFilters element together with a list of child filter objects
 * from the SML namespace. Read and Write touch only the "and" attribute. Read walks the current
 * element's attributes and returns the parsed flag through an out parameter, or null when the
 * attribute is absent. Write opens the named element and emits "and" only when a value is given.
 * The CustomFilter list is held here but not used by either method.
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
	/// This class represents the &lt;customFilters&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_CustomFilters_SML2009
	{

		#region Private Members

        /// <summary>
        /// Per the And summary an omitted attribute means false; Read itself returns null in that
        /// case, not this constant.
        /// </summary>
        internal const bool DefaultAnd = false;
        /// <summary>
        /// Starts null; nothing in this class creates the list, so it must be assigned before
        /// anything is added to it.
        /// </summary>
        private System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_CustomFilter> customFilterField;
        private Nullable<System.Boolean> andField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		public System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_CustomFilter> CustomFilter
		{
			get { return this.customFilterField; }
			set { this.customFilterField = value; }
		}

		/// <summary>
		/// True if both filters must be true, false otherwise. If the element is omitted, And = False.
		/// </summary>
		public Nullable<System.Boolean> And
		{
			get { return this.andField; }
			set { this.andField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out Nullable<System.Boolean> and )
		{
            // Null means the attribute was not present; an explicit false parsed from the file
            // stays distinct from this null.
            and = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Unmatched names are skipped with no effect; if two attributes resolve to "and",
				// the later one in the collection wins.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "and":
						and = ST_OnOff.ParseBool( attr.Value );
                        break;
                        


				}
			}
                    }

		internal static void Write( XmlPartManagerBase partManager, string elementName, Nullable<System.Boolean> and = null )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// Skipping null keeps Write in step with Read: an absent value round-trips as an
			// absent attribute, and false is written out explicitly.
			if ( and != null )
			{
				qName = "and";
				strValue = ST_OnOff.ToString( and.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
