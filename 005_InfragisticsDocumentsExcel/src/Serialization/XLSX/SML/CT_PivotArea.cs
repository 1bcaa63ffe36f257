/*
 * Maps an element with an optional field index and position, an optional axis, a type, an offset
 * string and seven on/off flags, plus References and ExtLst children. Static Read turns the
 * current element's attributes into out values. Static Write opens the element and writes those
 * values back, leaving the children and the end tag to the caller. SetProperty fills the two child
 * properties on an instance. The flags and type are plain values and not nullable, so Write always
 * emits them and Read always hands back a concrete value.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using AttributeValue = Infragistics.Documents.OfficeOpenXml.Core.AttributeValue;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	/// <summary>
	/// ROString="CT_PivotArea"
	/// </summary>

	internal class CT_PivotArea : ISupportSetProperty
	{
		#region Constructors

		public CT_PivotArea()
		{
		}
		#endregion //Constructors
		#region Methods

		#region Internal Methods

		#region Read
		/// <summary>
		/// type, dataOnly and outline start at the Default constants below; the other boolean flags start at false.
		/// So a missing dataOnly or outline attribute reads as true, matching DefaultDataOnly
		/// and DefaultOutline.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out int? field, out ST_PivotAreaType type, out bool dataOnly, out bool labelOnly, out bool grandRow, out bool grandCol, out bool cacheIndex, out bool outline, out string offset, out bool collapsedLevelsAreSubtotals, out ST_Axis? axis, out uint? fieldPosition )
		{
			// set all out variables to their defaults
			//
			field = null;
			type = DefaultType;
			dataOnly = DefaultDataOnly;
			// These literal false values equal the matching Default constants, but they are not
			// tied to them, so changing one of those constants does not change what Read returns.
			labelOnly = false;
			grandRow = false;
			grandCol = false;
			cacheIndex = false;
			outline = DefaultOutline;
			offset = null;
			collapsedLevelsAreSubtotals = false;
			// axis and fieldPosition, like field and offset, stay null when absent, and Write
			// treats null as "do not write".
			axis = null;
			fieldPosition = null;

			// pass out the values of the attributes
			//
			foreach( AttributeValue nextAttribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = nextAttribute.AttributeName;

				// Attributes are matched by strict qualified name. Unknown names are skipped, and
				// a repeated name overwrites the earlier value.
				switch( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "field" :
						// field is a signed int, so "-2" parses to -2, whereas fieldPosition below
						// is a uint and throws on negatives; both use the invariant culture.
						field = int.Parse( nextAttribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;

					case "type" :
						// An unrecognised type value falls back to none.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PivotAreaType>(nextAttribute.Value, ST_PivotAreaType.none);
						break;

					case "dataOnly" :
						// Each flag is replaced only when its attribute appears; otherwise it
						// keeps the starting value set above.
						dataOnly = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "labelOnly" :
						labelOnly = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "grandRow" :
						grandRow = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "grandCol" :
						grandCol = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "cacheIndex" :
						cacheIndex = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "outline" :
						outline = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "offset" :
						// offset is kept as raw text and not checked.
						offset = nextAttribute.Value;
						break;

					case "collapsedLevelsAreSubtotals" :
						collapsedLevelsAreSubtotals = ST_OnOff.ParseBool( nextAttribute.Value );
						break;

					case "axis" :
						// axisRow is passed as the parser's second argument, where the type case
						// passes none.
						axis = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Axis>(nextAttribute.Value, ST_Axis.axisRow);
						break;

					case "fieldPosition" :
						fieldPosition = uint.Parse( nextAttribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
				}
			}
		}
		#endregion //Read

		#region Write

		/// <summary>
		/// Parameters come in alphabetical order, which differs from Read's out order, so arguments
		/// must be matched by name. The attributes are written in this same order.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_Axis? axis, int? field, uint? fieldPosition, bool cacheIndex, bool collapsedLevelsAreSubtotals, bool dataOnly, bool grandCol, bool grandRow, bool labelOnly, string offset, bool outline, ST_PivotAreaType type)
		{
			// write the start tag
			//
			partManager.XmlWriteManager.WriteStartElement( elementName );

			string attributeValue = null;
			string attributeName = null;

			// write the attributes
			//
			if ( axis != null )
			{
				// axis, field, fieldPosition and offset are the only values that can be left out,
				// and each is skipped when null.
				attributeName = "axis";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_Axis>( axis.Value );
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( field != null )
			{
				attributeName = "field";
				attributeValue = field.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( fieldPosition != null )
			{
				attributeName = "fieldPosition";
				attributeValue = fieldPosition.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			// The boolean flags are written every time, even when they equal their Default
			// constants. For example, outline true and labelOnly false both appear in the output,
			// so a Read then Write pass adds attributes the source element may not have had.
			attributeName = "cacheIndex";
			attributeValue = ST_OnOff.ToString(cacheIndex);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			attributeName = "collapsedLevelsAreSubtotals";
			attributeValue = ST_OnOff.ToString(collapsedLevelsAreSubtotals);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			attributeName = "dataOnly";
			attributeValue = ST_OnOff.ToString(dataOnly);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			attributeName = "grandCol";
			attributeValue = ST_OnOff.ToString(grandCol);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			attributeName = "grandRow";
			attributeValue = ST_OnOff.ToString(grandRow);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			attributeName = "labelOnly";
			attributeValue = ST_OnOff.ToString(labelOnly);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			// Only null is skipped, so an empty offset still produces an empty attribute.
			if ( offset != null )
			{
				attributeName = "offset";
				attributeValue = offset;
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			attributeName = "outline";
			attributeValue = ST_OnOff.ToString(outline);
			partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );

			// A type of none is still written out using
			// the enum's attribute string.
			attributeName = "type";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PivotAreaType>(type);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

		}
		#endregion //Write

		#endregion // Internal Methods

		#region Public Methods
		/// <summary>
		/// Only ExtLst and References are handled, and other property ids are ignored. A value of
		/// the wrong type is stored as null by the as cast, and a repeated call replaces the
		/// earlier child instead of collecting it.
		/// </summary>
		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch( propId )
			{
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;

				case ElementPropertyIds.References:
					this.References = value as CT_PivotAreaReferences;
					break;
			}
		}
		#endregion // Public Methods

		/// <summary>
		/// Returns the runtime type name, e.g. "CT_PivotArea".
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // Methods

		#region Properties


		// DataType is 'Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_PivotAreaReferences'

		public CT_PivotAreaReferences References
		{
			get
			{
				return this.referencesField;
			}
			set
			{
				this.referencesField = value;
			}
		}


		// DataType is 'Infragistics.Documents.Excel.Serialization.XLSX.SML.CT_ExtensionList'

		public CT_ExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}


		// DataType is 'Nullable<System.Int32,1>,System.Nullable`1[System.Int32]'

		public Nullable<int> Field
		{
			get
			{
				return this.fieldField;
			}
			set
			{
				this.fieldField = value;
			}
		}


		// DataType is 'Excel.Serialization.XLSX.SML.ST_PivotAreaType,ST_PivotAreaType'

		public ST_PivotAreaType Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool DataOnly
		{
			get
			{
				return this.dataOnlyField;
			}
			set
			{
				this.dataOnlyField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool LabelOnly
		{
			get
			{
				return this.labelOnlyField;
			}
			set
			{
				this.labelOnlyField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool GrandRow
		{
			get
			{
				return this.grandRowField;
			}
			set
			{
				this.grandRowField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool GrandCol
		{
			get
			{
				return this.grandColField;
			}
			set
			{
				this.grandColField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool CacheIndex
		{
			get
			{
				return this.cacheIndexField;
			}
			set
			{
				this.cacheIndexField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool Outline
		{
			get
			{
				return this.outlineField;
			}
			set
			{
				this.outlineField = value;
			}
		}


		// DataType is 'String,System.String'

		public string Offset
		{
			get
			{
				return this.offsetField;
			}
			set
			{
				this.offsetField = value;
			}
		}


		// DataType is 'Boolean,System.Boolean'

		public bool CollapsedLevelsAreSubtotals
		{
			get
			{
				return this.collapsedLevelsAreSubtotalsField;
			}
			set
			{
				this.collapsedLevelsAreSubtotalsField = value;
			}
		}


		// DataType is 'Nullable<Excel.Serialization.XLSX.SML.ST_Axis>,System.Nullable`1[Infragistics.Documents.Excel.Serialization.XLSX.SML.ST_Axis]'

		public Nullable<ST_Axis> Axis
		{
			get
			{
				return this.axisField;
			}
			set
			{
				this.axisField = value;
			}
		}


		// DataType is 'Nullable<System.UInt32,1>,System.Nullable`1[System.UInt32]'

		public Nullable<uint> FieldPosition
		{
			get
			{
				return this.fieldPositionField;
			}
			set
			{
				this.fieldPositionField = value;
			}
		}


		#endregion //Properties

		#region Member Variables

		/// <summary>
		/// These constants match the starting values in Read: outline and dataOnly are true and the
		/// other flags false. Write does not use them.
		/// </summary>
		internal const bool DefaultCollapsedLevelsAreSubtotals = false;

		internal const bool DefaultOutline = true;

		internal const bool DefaultCacheIndex = false;

		internal const bool DefaultGrandCol = false;

		internal const bool DefaultGrandRow = false;

		internal const bool DefaultLabelOnly = false;

		internal const bool DefaultDataOnly = true;

		/// <summary>
		/// Read starts type at this value, so a missing type attribute
		/// becomes normal.
		/// </summary>
		internal const ST_PivotAreaType DefaultType = ST_PivotAreaType.normal;
		/// <summary>
		/// Backing fields for the properties. A new instance starts with every flag false and type
		/// at the enum's zero value, not at the Default constants, because only Read applies those.
		/// </summary>
		private CT_PivotAreaReferences referencesField;
		private CT_ExtensionList extLstField;
		private Nullable<int> fieldField;
		private ST_PivotAreaType typeField;
		private bool dataOnlyField;
		private bool labelOnlyField;
		private bool grandRowField;
		private bool grandColField;
		private bool cacheIndexField;
		private bool outlineField;
		private string offsetField;
		private bool collapsedLevelsAreSubtotalsField;
		private Nullable<ST_Axis> axisField;
		private Nullable<uint> fieldPositionField;
		#endregion //Member Variables
	}
}
