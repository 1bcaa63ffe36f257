/*
 * Maps an element that carries rows and cols attributes and holds a list of CT_DdeValue children.
 * Static Read pulls the two counts from the current element. Static Write opens the element and
 * writes whichever counts are set, leaving the children and the end tag to the caller. SetProperty
 * appends each child value handed in under ElementPropertyIds.Value.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_DdeValues"
	/// </summary>

	internal class CT_DdeValues : ISupportSetProperty
	{
		#region Constructors

		public CT_DdeValues()
		{
			// Creating the list here lets SetProperty call Add without a null check; the setter is
			// private, so the list itself is not replaced from outside.
			this.Value = new List<CT_DdeValue>();
		}
		#endregion //Constructors
		#region Methods

		#region Internal Methods

		#region Read
		internal static void Read( XmlPartManagerBase partManager, out uint? rows, out uint? cols )
		{
			// set all out variables to their defaults
			//
			rows = null;
			// Both counts stay null when absent even though DefaultRows and DefaultCols are 1, so
			// the caller decides whether to fall back to them.
			cols = null;

			// pass out the values of the attributes
			//
			foreach( AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = nextAttribute.AttributeName;

				switch( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "rows" :
						// Parsing uses the invariant culture and throws on text that is not a
						// whole number in uint range, e.g. "-1" overflows and "two" is a format
						// error.
						rows = uint.Parse( nextAttribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;

					case "cols" :
						cols = uint.Parse( nextAttribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// The parameter order is cols before rows, the reverse of Read's out parameters, and the
		/// attributes are written in that same order.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint? cols = null, uint? rows = null)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			if ( cols != null )
			{
				attributeName = "cols";
				attributeValue = cols.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( rows != null )
			{
				attributeName = "rows";
				attributeValue = rows.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

		}
		#endregion //Write

		#endregion // Internal Methods

		#region Public Methods
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch( propId )
			{
				case ElementPropertyIds.Value:
					// A value that is not a CT_DdeValue is added as a null entry by the as cast.
					this.Value.Add(value as CT_DdeValue);
					break;
			}
		}
		#endregion // Public Methods

		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Methods

		#region Properties


		// DataType is 'List`1,System.Collections.Generic.List`1[Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_DdeValue]'

		public List<CT_DdeValue> Value
		{
			get;
			private set;
		}


		// DataType is 'Nullable<UInt32>,System.Nullable`1[System.UInt32]'

		public Nullable<uint> Rows
		{
			get;
			set;
		}


		// DataType is 'Nullable<UInt32>,System.Nullable`1[System.UInt32]'

		public Nullable<uint> Cols
		{
			get;
			set;
		}


		#endregion //Properties

		#region Member Variables

		/// <summary>
		/// Both Default constants are 1, and neither Read nor Write here uses them.
		/// </summary>
		internal const uint DefaultCols = 1u;

		internal const uint DefaultRows = 1u;
		#endregion //Member Variables
	}
}
