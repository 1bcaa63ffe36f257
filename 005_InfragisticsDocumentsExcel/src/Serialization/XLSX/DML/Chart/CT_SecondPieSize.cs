using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_SecondPieSize
	internal class CT_SecondPieSize
	{
		#region Member Variables

		/// <summary>
		/// Size of the second pie, as the unsigned integer from the val attribute.
		/// </summary>
		private	ushort valField;

		#endregion Member Variables

		#region Constructor
		public CT_SecondPieSize()
		{
		}
		#endregion Constructor

		#region Public Properties

		#region Val

		public ushort Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		#endregion //Val	
    
		#endregion //Public Properties			
		#region Constants
		/// <summary>
		/// Default used when the element is absent, 75.
		/// </summary>
		internal const ushort DefaultVal = 75;
		#endregion //Constants
		#region Public Methods

		#region Read

		/// <summary>
		/// Reads only the val attribute, with invariant culture. If the attribute is missing, val
		/// stays DefaultVal. A value outside the ushort range makes Parse throw.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ushort val )
		{
			val = DefaultVal;

			List<AttributeValue> atts = partManager.XmlReadManager.CurrentElementAttributes;
			foreach ( AttributeValue att in atts )
			{
				string attName = att.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				if ( attName == "val" )
					val = ushort.Parse( att.Value, System.Globalization.CultureInfo.InvariantCulture );
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// Writes the start of the element in the chart namespace prefix "c" and always emits val,
		/// even when it equals DefaultVal.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, string elementName, ushort val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, "c" );

			string attrVal = null;
			string attrName = null;

			attrName = "val";
			{
				// Invariant culture keeps the number free of culture-specific formatting, so 75 is
				// always written as "75".
				attrVal = val.ToString( System.Globalization.CultureInfo.InvariantCulture );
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
