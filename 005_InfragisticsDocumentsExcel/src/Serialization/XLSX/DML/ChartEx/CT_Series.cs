using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_Series class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Series.</p>
	/// </remarks>
	internal class CT_Series : ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_Series"/> class.
		/// </summary>
		public CT_Series()
		{
			// The lists start empty, so SetProperty can append data points, axis ids and
			// extensions directly.
			this.AxisIds = new List<ST_AxisId>();
			this.DataPoints = new List<CT_DataPoint>();
			this.ExtLst = new List<CT_Extension>();
		}
		#endregion //Constructor

		#region Private Members

		/// <summary>
		/// The value Hidden is taken to mean when it is null.
		/// </summary>
		internal const bool DefaultHidden = false;
		private CT_Text txField;
		private CT_ValueColors valueColorsField;
		private CT_ValueColorPositions valueColorPositionsField;
		private CT_DataId dataIdField;
		private CT_SeriesLayoutProperties layoutPrField;
		/// <summary>
		/// Not nullable: a layout id always exists, and it falls back to boxWhisker when the file
		/// does not give one.
		/// </summary>
		private ST_SeriesLayout layoutIdField;
		private Nullable<bool> hiddenField;
		private Nullable<uint> ownerIdxField;
		/// <summary>
		/// Backing field for UniqueId, which is filled in lazily when first read while still null.
		/// </summary>
		private string uniqueIdField;
		private Nullable<uint> formatIdxField;

		#endregion Private Members

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the SerializationIndex.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Serializes the collection item by this index.</p>
		/// </remarks>/
		public int SerializationIndex
		{
			// Sets where this series is placed when the collection is written, which need not
			// match its list position.
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Tx.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Text for the series (used in the legend).</p>
		/// </remarks>/
		public CT_Text Tx
		{
			get { return this.txField; }
			set { this.txField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the SpPr.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Series formatting.</p>
		/// </remarks>/
		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the ValueColors.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">A collection of colors to be interpolate the value of the data point to produce the data point color - used in Histogram, BoxWhisker, and Funnel charts.</p>
		/// </remarks>/
		public CT_ValueColors ValueColors
		{
			get { return this.valueColorsField; }
			set { this.valueColorsField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the ValueColorPositions.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Position of each value color in the gradient.</p>
		/// </remarks>/
		public CT_ValueColorPositions ValueColorPositions
		{
			get { return this.valueColorPositionsField; }
			set { this.valueColorPositionsField = value; }
		}
		/// <summary>
		/// <p class="body">Gets the value of the DataPoints.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Individual Data Point formatting.</p>
		/// </remarks>/
		public List<CT_DataPoint> DataPoints
		{
			get;
			private set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the DataLabels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Data Labels (Additional labeling options that can label multiple or individual points with category, series, value, or other relevant metadata information).</p>
		/// </remarks>/
		public CT_DataLabels DataLabels
		{
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the DataId.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the data set used for this series.</p>
		/// </remarks>/
		public CT_DataId DataId
		{
			get { return this.dataIdField; }
			set { this.dataIdField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the LayoutPr.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Various properties of the layout engine.</p>
		/// </remarks>/
		public CT_SeriesLayoutProperties LayoutPr
		{
			get { return this.layoutPrField; }
			set { this.layoutPrField = value; }
		}
		/// <summary>
		/// <p class="body">Gets the value of the AxisIds.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the number of axes to be used by the series.</p>
		/// </remarks>/
		public List<ST_AxisId> AxisIds
		{
			get;
			private set;
		}
		/// <summary>
		/// <p class="body">Gets the value of the ExtLst.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Extension list for supporting future expansion.</p>
		/// </remarks>/
		public List<CT_Extension> ExtLst
		{
			get;
			private set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the LayoutId.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the type of series layout and mapping function over the X/Y axes.</p>
		/// </remarks>/
		public ST_SeriesLayout LayoutId
		{
			get { return this.layoutIdField; }
			set { this.layoutIdField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Hidden.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">A boolean that specifies whether this element should be hidden from the user interface.</p>
		/// </remarks>/
		public Nullable<bool> Hidden
		{
			get { return this.hiddenField; }
			set { this.hiddenField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the OwnerIdx.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Index of the series owning the current series.</p>
		/// </remarks>/
		public Nullable<uint> OwnerIdx
		{
			get { return this.ownerIdxField; }
			set { this.ownerIdxField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the UniqueId.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Unique ID per chart.</p>
		/// </remarks>/
		public string UniqueId
		{
			get
			{
				// The first read of a missing id creates a new GUID in braces, e.g.
				// "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}", and keeps it. Later reads return the
				// same string. Setting it to null makes the next read generate a fresh one.
				if (this.uniqueIdField == null)
				{
					Guid guid = Guid.NewGuid();
					this.uniqueIdField = guid.ToString("B");
				}
				return this.uniqueIdField;
			}
			set { this.uniqueIdField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the FormatIdx.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Index of series formatting to use for this series.</p>
		/// </remarks>/
		public Nullable<uint> FormatIdx
		{
			get { return this.formatIdxField; }
			set { this.formatIdxField = value; }
		}

		#endregion Properties

		#region Methods
		internal static CT_Series Read(XmlPartManagerBase partManager)
		{
			// Builds a series from the current element's attributes only; child elements arrive
			// later through SetProperty.
			CT_Series v_Value = new CT_Series();

			ST_SeriesLayout layoutId = ST_SeriesLayout.boxWhisker;
			bool? hidden = default(bool?);
			uint? ownerIdx = default(uint?);
			string uniqueId = null;
			uint? formatIdx = default(uint?);

			Read(partManager, out layoutId, out hidden
				, out ownerIdx, out uniqueId, out formatIdx
			);

			v_Value.LayoutId = layoutId;
			v_Value.OwnerIdx = ownerIdx;
			// When the file has no uniqueId, this stores null, so the first later read of UniqueId
			// generates a new GUID. Every such series then gets an id of its own.
			v_Value.UniqueId = uniqueId;
			v_Value.FormatIdx = formatIdx;
			v_Value.Hidden = hidden;

			return v_Value;
		}
		internal static void Read(XmlPartManagerBase partManager, out ST_SeriesLayout layoutId, out Nullable<bool> hidden, out Nullable<uint> ownerIdx, out string uniqueId, out Nullable<uint> formatIdx)
		{
			// boxWhisker is the fallback when layoutId is absent and when its value is not
			// recognized. Every other output stays null unless its attribute is present.
			layoutId = ST_SeriesLayout.boxWhisker;
			hidden = default(Nullable<bool>);
			ownerIdx = default(Nullable<uint>);
			uniqueId = null;
			formatIdx = default(Nullable<uint>);

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "layoutId":
						layoutId = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SeriesLayout>(a.Value, ST_SeriesLayout.boxWhisker);
						break;
					case "hidden":
						hidden = ST_OnOff.ParseBool(a.Value);
						break;
					case "ownerIdx":
						// ownerIdx and formatIdx use invariant unsigned parsing. A negative or
						// non-numeric value throws and stops the read.
						ownerIdx = uint.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					case "uniqueId":
						// The id text is kept as written, with no format check.
						uniqueId = a.Value;
						break;
					case "formatIdx":
						formatIdx = uint.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Optional attributes are written only when non-null. layoutId is always written, so a
		/// series saved with defaults still names boxWhisker. The element is started but not ended.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<uint> formatIdx, Nullable<bool> hidden, Nullable<uint> ownerIdx, string uniqueId, ST_SeriesLayout layoutId)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string attributeName = null;

			if (formatIdx != null)
			{
				attributeName = "formatIdx";
				value = formatIdx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

			if (hidden != null)
			{
				attributeName = "hidden";
				value = ST_OnOff.ToString(hidden.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

			if (ownerIdx != null)
			{
				attributeName = "ownerIdx";
				value = ownerIdx.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

			// This tests the parameter, not the property. A caller passing the property value gets
			// a generated GUID instead of null, so the attribute is then always written.
			if (uniqueId != null)
			{
				attributeName = "uniqueId";
				value = uniqueId;
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

			attributeName = "layoutId";
			value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SeriesLayout>(layoutId);
			partManager.XmlWriteManager.WriteAttribute(attributeName, value);

		}

		/// <summary>
		/// Sets the property with the specified Id to the specified value.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Single-valued children replace the earlier value; DataPoints, AxisIds and ExtLst
			// append in arrival order. A mismatched type is stored as null through 'as', or
			// appended as a null entry for the lists.
			switch (propId)
			{
				case ElementPropertyIds.Tx_ChartEx:
					this.Tx = value as CT_Text;
					break;

				case ElementPropertyIds.ShapeProperties_DML:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.ValueColors_ChartEx:
					this.ValueColors = value as CT_ValueColors;
					break;

				case ElementPropertyIds.ValueColorPositions_ChartEx:
					this.ValueColorPositions = value as CT_ValueColorPositions;
					break;

				case ElementPropertyIds.DataPoint_ChartEx:
					this.DataPoints.Add(value as CT_DataPoint);
					break;

				case ElementPropertyIds.DataLabels_ChartEx:
					this.DataLabels = value as CT_DataLabels;
					break;

				case ElementPropertyIds.DataId_ChartEx:
					this.DataId = value as CT_DataId;
					break;

				case ElementPropertyIds.LayoutProperties_ChartEx:
					this.LayoutPr = value as CT_SeriesLayoutProperties;
					break;

				case ElementPropertyIds.AxisId_DML_Office2007:
					// This is a direct cast rather than 'as'. A value of another type throws
					// InvalidCastException instead of being stored.
					this.AxisIds.Add((ST_AxisId)value);
					break;

				case ElementPropertyIds.Extension:
					this.ExtLst.Add(value as CT_Extension);
					break;
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return (type != null)
				? type.Name
				: base.ToString();
		}
		#endregion Methods
	}
}
