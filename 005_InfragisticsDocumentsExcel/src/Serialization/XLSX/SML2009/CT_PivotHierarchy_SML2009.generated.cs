/*
 * Maps the optional "ignore" on/off attribute of a pivotHierarchy element to and from a nullable
 * Boolean. Read scans the current element's attributes and returns the parsed value through an out
 * parameter, or null when the attribute is missing. Write starts the named element and writes
 * "ignore" only for a non-null value. The Ignore property stores that value between the two calls.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;pivotHierarchy&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_PivotHierarchy_SML2009
	{

		#region Private Members

        /// <summary>
        /// False is the value an absent ignore attribute stands for; Read returns null in that case
        /// rather than this constant.
        /// </summary>
        internal const bool DefaultIgnore = false;
        private Nullable<System.Boolean> ignoreField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		public Nullable<System.Boolean> Ignore
		{
			get { return this.ignoreField; }
			set { this.ignoreField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out Nullable<System.Boolean> ignore )
		{
            // Null records that no ignore attribute was seen; a match below replaces it.
            ignore = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Names without a case are passed over; a repeated "ignore" keeps the last value.
				switch ( attr.AttributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "ignore":
						ignore = ST_OnOff.ParseBool( attr.Value );
                        break;
                        


				}
			}
                    }

		internal static void Write( XmlPartManagerBase partManager, string elementName, Nullable<System.Boolean> ignore = null )
        {
            partManager.XmlWriteManager.WriteStartElement( elementName ); 

            string strValue;

            string qName = null;

            

			// Null writes nothing, so the element is started with no attributes; true and false
			// are both written out.
			if ( ignore != null )
			{
				qName = "ignore";
				strValue = ST_OnOff.ToString( ignore.Value );
				partManager.XmlWriteManager.WriteAttribute( qName, strValue );
			}
                    }

		#endregion // Read/Write Methods

    }
}
