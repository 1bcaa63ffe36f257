/*
 * Wraps the enumerated val attribute of an of-pie type element. Read scans the current element's
 * attributes and parses val, passing DefaultVal (pie) as the fallback. Write starts a "c"-prefixed
 * element with the given name and writes val back as its enum attribute string.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_OfPieType
	internal class CT_OfPieType
	{
		#region Member Variables

		private	ST_OfPieType valField;

		#endregion Member Variables

		#region Constructor
		public CT_OfPieType()
		{
		}
		#endregion Constructor

		#region Public Properties

		#region Val

		public ST_OfPieType Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		#endregion //Val	
    
		#endregion //Public Properties			
		#region Constants
		internal const ST_OfPieType DefaultVal = ST_OfPieType.pie;
		#endregion //Constants
		#region Public Methods

		#region Read

		internal static void Read( XmlPartManagerBase partManager, out ST_OfPieType val )
		{
			// Assigned before the scan so that an element without a val attribute yields pie. If
			// val appears more than once, the last occurrence wins.
			val = DefaultVal;

			List<AttributeValue> atts = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue att in atts )
			{
				// Names are compared in their strict qualified form, so only an attribute whose
				// resolved name is exactly "val" is used.
				string attName = att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				if ( attName == "val" )
					val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OfPieType>(att.Value, DefaultVal);
			}
		}
		#endregion //Read

		#region Write

		internal static void Write( XmlPartManagerBase partManager, string elementName, ST_OfPieType val )
		{
			// Only the start tag and the val attribute are written here; the element is not ended
			// in this method, so the caller must close it.
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );

			string attrVal = null;
			string attrName = null;

			attrName = "val";
			{
				attrVal = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
				partManager.XmlWriteManager.WriteAttribute( attrName, attrVal );
			}
		}
		#endregion //Write

		#endregion //Public Methods

		#region Overrides

		/// <summary>
		/// Returns the name of the type
		/// </summary>
		/// <returns>A string representation of the type's name.</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( null != type )
				return type.Name;
			else
				return base.ToString();
		}
		#endregion //Overrides
	}
}
