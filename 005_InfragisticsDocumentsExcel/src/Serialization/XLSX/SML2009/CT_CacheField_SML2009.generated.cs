/*
 * Maps one optional on/off attribute, "ignore", between XML and a nullable Boolean. Read scans the
 * attributes of the element the reader is on and hands the parsed value back through an out
 * parameter. Write starts an element with the caller's name and adds the attribute only when a
 * value is given. The Ignore property holds the value between the two, so null ("not present")
 * stays distinct from an explicit false.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	using System;

	using Infragistics.Documents.OfficeOpenXml;
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


	/// <summary>
	/// This class represents the &lt;cacheField&gt; element in the &lt;http://schemas.microsoft.com/office/spreadsheetml/2009/9/main&gt; namespace.
	/// </summary>
	internal class CT_CacheField_SML2009
	{

		#region Private Members

        /// <summary>
        /// The false value an absent ignore attribute stands for; Read reports an absent attribute
        /// as null rather than this value.
        /// </summary>
        internal const bool DefaultIgnore = false;
        private Nullable<System.Boolean> ignoreField;

		#endregion // Private Members


		// ***********************************************************************
		//  Public Properties
		// ***********************************************************************

		#region Public Properties

		/// <summary>
		/// Exclude hierarchy whether server hierarchy or extended set hierarchy.
		/// </summary>
		public Nullable<System.Boolean> Ignore
		{
			get { return this.ignoreField; }
			set { this.ignoreField = value; }
		}

		#endregion // Public Properties

		#region Read/Write Methods

		internal static void Read( XmlPartManagerBase partManager, out Nullable<System.Boolean> ignore )
		{
            // Null marks "attribute not present"; the loop overwrites it only when a matching name
            // is found.
            ignore = null;
			
			// Iterate the attributes into a read-only collection.
			var attributes = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue attr in attributes )
			{
				// Names not matched by a case are skipped; if two attributes resolve to "ignore",
				// the later one wins.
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

            

			// A null value writes no attribute, so it reads back as null, while false is written
			// explicitly and reads back as false.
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
