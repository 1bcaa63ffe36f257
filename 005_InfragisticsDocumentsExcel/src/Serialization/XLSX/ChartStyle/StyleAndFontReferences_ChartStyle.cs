using Infragistics.Documents.Excel.CalcEngine;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.ChartStyle
{
	using Core = Infragistics.Documents.OfficeOpenXml.Core;

	#region CT_StyleReference
	/// <summary>
	/// Creates a reference to a shape style within a style matrix.  
	/// </summary>
	/// <remarks>
	/// The ref may either directly specify a color or it may reference a color specified by a color map.
	/// </remarks>
	internal class CT_StyleReference : ISupportSetProperty
	{
		private CT_StyleColor styleClrField;

		private uint idxField;

		private ST_StyleReferenceModifierList modsField;
		private DML.EG_ColorChoice_DML _group;


		public CT_StyleColor StyleClr
		{
			get
			{
				return this.styleClrField;
			}
			set
			{
				this.styleClrField = value;
			}
		}

		public uint Idx
		{
			get
			{
				return this.idxField;
			}
			set
			{
				this.idxField = value;
			}
		}

		public ST_StyleReferenceModifierList Mods
		{
			get
			{
				return this.modsField;
			}
			set
			{
				this.modsField = value;
			}
		}

		public DML.EG_ColorChoice_DML Group { get { if (_group == null) _group = new EG_ColorChoice_DML(); return _group; } }

		/// <summary>
		/// idx falls back to 0 when the attribute is absent. uint.Parse throws if the text is not
		/// an unsigned integer.
		/// </summary>
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out uint idx, out ST_StyleReferenceModifierList mods)
		{
			idx = default(uint);
			mods = null;
			foreach (Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "idx":
						// The invariant culture matches the culture used by Write, so a value can
						// be read back the same way it was written.
						idx = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
						break;

					case "mods":
						mods = ST_StyleReferenceModifierList.Parse(attr.Value);
						break;

					default:
						break;
				}
			}

		}

		/// <summary>
		/// Opens the element under the cs prefix and leaves it open for the color child. idx is
		/// always written, while mods is written only when it is non-null.
		/// </summary>
		internal static void Write(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_StyleReferenceModifierList mods, uint idx)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cs");
			string val;
			if (mods != null)
			{
				val = mods.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute("mods", val);
			}
			val = idx.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute("idx", val);
		}
		/// <summary>
		/// Sets a property on the instance that maps to the ElementPropertyId
		/// </summary>
		/// <param name="propId">Property to set.</param>
		/// <param name="value">Value to assign to the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Ids other than StyleClr go to the color-choice group, and are dropped if the group
			// does not accept them.
			switch (propId)
			{
				case ElementPropertyIds.StyleClr:
					this.StyleClr = value as CT_StyleColor;
					break;
				default:
					if (this.Group.HasProperty(propId))
					{
						this.Group.SetProperty(propId, value);
					}
					break;

			}
		}

		/// <summary>
		/// Returns a string with the name of the object type
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			return base.ToString();
		}
	}

	#endregion

	#region CT_FontReference

	/// <summary>
	/// Creates a reference to a font within a font collection.
	/// </summary>
	/// <remarks>
	///  The ref may either directly specify a color or it can reference a color specified by a color map.
	/// </remarks>
	internal class CT_FontReference_ChartStyle : ISupportSetProperty
	{

		private CT_StyleColor styleClrField;

		private ST_FontCollectionIndex idxField;

		private ST_StyleReferenceModifierList modsField;
		private DML.EG_ColorChoice_DML _group;

		public CT_StyleColor StyleClr
		{
			get
			{
				return this.styleClrField;
			}
			set
			{
				this.styleClrField = value;
			}
		}

		public ST_FontCollectionIndex Idx
		{
			get
			{
				return this.idxField;
			}
			set
			{
				this.idxField = value;
			}
		}

		public ST_StyleReferenceModifierList Mods
		{
			get
			{
				return this.modsField;
			}
			set
			{
				this.modsField = value;
			}
		}

		public DML.EG_ColorChoice_DML Group { get { if (_group == null) _group = new EG_ColorChoice_DML(); return _group; } }

		/// <summary>
		/// Writes the same way as the style reference, except that idx is written from its enum
		/// attribute string and not as a number.
		/// </summary>
		/// <summary>Reads the idx (major/minor/none font) and mods attributes; idx defaults to none.</summary>
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out ST_FontCollectionIndex idx, out ST_StyleReferenceModifierList mods)
		{
			idx = ST_FontCollectionIndex.none;
			mods = null;
			foreach (Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "idx":
						idx = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_FontCollectionIndex>(attr.Value, idx);
						break;

					case "mods":
						mods = ST_StyleReferenceModifierList.Parse(attr.Value);
						break;
				}
			}
		}

		internal static void Write(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, ST_StyleReferenceModifierList mods, ST_FontCollectionIndex idx)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cs");
			string val;
			if (mods != null)
			{
				val = mods.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute("mods", val);
			}
			val = XmlNamespaceDefinitionBase.GetEnumAttributeString(idx);
			partManager.XmlWriteManager.WriteAttribute("idx", val);
		}


		/// <summary>
		/// Sets a property on the instance that maps to the ElementPropertyId
		/// </summary>
		/// <param name="propId">Property to set.</param>
		/// <param name="value">Value to assign to the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.StyleClr:
					this.StyleClr = value as CT_StyleColor;
					break;
				default:
					if (this.Group.HasProperty(propId))
					{
						this.Group.SetProperty(propId, value);
					}
					break;
			}
		}

		/// <summary>
		/// Returns a string with the name of the object type
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
		/// <summary>
		/// Creates a CT_FontReference object.
		/// </summary>
		/// <param name="index">The index into the font collection.</param>
		/// <param name="val">The color to use</param>
		/// <param name="lumMod">Luminance modifier from a parent color transform.</param>
		/// <param name="lumOff">Luminance offset from a parent color transform.</param>
		/// <returns>A CT_FontReference object</returns>
		public static CT_FontReference_ChartStyle Create(ST_FontCollectionIndex index, ST_SchemeColorVal val,
			double? lumMod = null, double? lumOff = null)
		{
			// Sets only the scheme color in the group. Mods and StyleClr stay null, so Write
			// leaves out the mods attribute.
			CT_FontReference_ChartStyle fr = new CT_FontReference_ChartStyle()
			{
				Idx = index,
			};
			fr.Group.SchemeClr = CT_SchemeColor_DML.Create(val, lumMod, lumOff);
			return fr;
		}

	}
	#endregion //CT_FontReference
}
