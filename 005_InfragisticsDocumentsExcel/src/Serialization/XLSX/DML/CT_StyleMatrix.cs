/*
 * Holds DrawingML style-matrix, fill-list and color-effect elements for XLSX serialization. Each
 * static Read walks the attributes of the part manager's current element and returns the ones it
 * recognizes through out parameters. Each static Write opens an element with the "a" prefix and
 * writes only the attributes that have values. It never closes the element. The Save methods on
 * the effect types call Write (or open the element themselves), then save the shared color-choice
 * group as child content, then call WriteEndElement on the writer argument. That order is
 * required, because child content can only follow the attributes and the end tag must come last.
 * SetProperty calls either forward incoming values to that group or, for the fill lists, collect
 * them.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Xml.Serialization;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	#region CT_StyleMatrix

	/// <summary>
	/// Carries the four style lists and a name for a style matrix. The static Read and Write here
	/// handle only the name attribute; the list properties are neither read nor written by these
	/// methods.
	/// </summary>
	internal class CT_StyleMatrix
	{
		#region Constructors

		public CT_StyleMatrix()
		{			
		}

		#endregion Constructors

		#region Properties

		#region Public properties

		public CT_FillStyleList FillStyleLst { get; set; }

		public CT_LineStyleList LnStyleLst { get; set; }

		public CT_EffectStyleList EffectStyleLst { get; set; }

		public CT_BackgroundFillStyleList BgFillStyleLst { get; set; }
		
		/// <summary>
		/// Stays null unless Read found a name attribute or a caller set it.
		/// </summary>
		public string Name { get; set; }
		#endregion Public properties

		#endregion Properties

		#region Methods

		#region Public methods

		#endregion // Public methods

		#region Internal methods

		/// <summary>
		/// Loads the element information that is stored as attributes.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> from which information is being read.</param>
		internal static void Read(XmlPartManagerBase partManager, out string name)
		{
			// Starts as null, so an element without a name attribute returns null. Write then
			// skips the attribute, so its absence survives a read/write round trip.
			name = null;


			// Unrecognized attributes fall through the switch and are ignored; only the current
			// element's own attributes are examined.
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// The switch matches against the qualified name as resolved by the document
				// manager, so an attribute counts only when that resolution yields exactly "name".
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "name":
						name = attribute.Value;
						break; // end case 'name'
				} 
			}
		}

		/// <summary>
		/// Begins the writing of an element.
		/// </summary>
		/// <param name="partManager">The <see cref="XmlPartManagerBase"/> to which information is being written.</param>
		/// <param name="elementName">The element name.</param>

		internal static void Write(XmlPartManagerBase partManager, string elementName, string name = null)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			// Reused scratch variables, kept in the same shape as the multi-attribute Write
			// methods further down.
			string attributeValue = null;
			string attributeName = null;

			// We should be writing out this value even if it is the default value for the attribute.
			if (name != null)
			{
				// Written only when non-null, so an empty string is still emitted as name="". The
				// element opened above stays open, and the caller must write its children and end
				// tag.
				attributeName = "name";
				attributeValue = name;
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

		}

		#endregion Internal methods

		#region Private methods

		#region Overrides

		#region ToString
		/// <summary>
		/// Returns the runtime type's short name, so a subclass reports its own name rather than
		/// the base name.
		/// </summary>
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Overrides

		#endregion Private methods

		#endregion Methods

		#region Events

		#region Public Events

		#endregion // Public Events

		#endregion // Events
	}

	#endregion // CT_StyleMatrix

	#region CT_FillStyleList

	#region FillStyleListSetPropertyHandler

	#endregion // FillStyleListSetPropertyHandler

	/// <summary>
	/// Collects the entries of a fill style list in the order SetProperty receives them.
	/// CT_BackgroundFillStyleList reuses it unchanged.
	/// </summary>
	internal class CT_FillStyleList : ISupportSetProperty
	{
		#region Member Variables

		/// <summary>
		/// Created on first access through List, so a list that never receives an entry allocates
		/// nothing.
		/// </summary>
		private List<ISaveToXLSX> _list;

		#endregion // Member Variables
				
		#region Constructors      

		public CT_FillStyleList() { }

		#endregion Constructors  
        
		#region Properties

		/// <summary>
		/// Never returns null: the first read creates an empty list, and later reads return that
		/// same instance.
		/// </summary>
		public List<ISaveToXLSX> List
		{
			get
			{
				if ( this._list == null )
					this._list = new List<ISaveToXLSX>();

				return _list;
			}
		}

		#endregion Properties

		#region Methods

		#region Static Methods

		#region AdjustIndex

		/// <summary>
		/// Converts a one-based style reference into a zero-based list index and reports which list
		/// it targets. Values above 1000 select the background list. For example, 1001 gives index
		/// 0 with isBackground true, 1003 gives 2 with isBackground true, and 3 gives 2 with
		/// isBackground false. A value of 1000 is not background and gives 999. A value of 0 wraps
		/// in uint arithmetic and, in the default unchecked context, casts to -1.
		/// </summary>
		public static int AdjustIndex(uint value, out bool isBackground)
		{
			isBackground = value > 1000;
			return (int)(isBackground ? value - 1001 : value - 1);
		}

		#endregion AdjustIndex

		#endregion Static Methods

		#region ToString
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Methods

		#region ISupportSetProperty Members

		/// <summary>
		/// The property id is ignored. Any value implementing ISaveToXLSX is appended, duplicates
		/// included. Null or any other type is dropped without error.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{


			ISaveToXLSX ft = value as ISaveToXLSX;

			if ( ft != null )
			{
				this.List.Add(ft);
			}
		}

		#endregion
	}

	#endregion // CT_FillStyleList

	#region CT_BackgroundFillStyleList

	/// <summary>
	/// Identical in behavior to CT_FillStyleList; the separate type only tells background fill
	/// lists apart from ordinary ones.
	/// </summary>
	internal class CT_BackgroundFillStyleList : CT_FillStyleList
	{
		public CT_BackgroundFillStyleList() { }
	}

	#endregion // CT_BackgroundFillStyleList

	#region CT_ColorEffectBase

	/// <summary>
	/// Shared base for effects that carry a color choice. It owns the color-choice group that each
	/// subclass's Save writes as child content and that SetProperty feeds.
	/// </summary>
	internal class CT_ColorEffectBase
	{
		#region Member Variables

		/// <summary>
		/// Created lazily by Group, so each effect gets its own group instance.
		/// </summary>
		private EG_ColorChoice_DML _group;

		#endregion // Member Variables

		#region Constructors

		public CT_ColorEffectBase() { }

		#endregion Constructors
        
		#region Properties

		#region Public properties

		/// <summary>
		/// Never returns null: reading it creates the group on first access. As a result, each Save
		/// below always writes the group's content, and each SetProperty always forwards to it.
		/// </summary>
		public EG_ColorChoice_DML Group
		{
			get
			{
				if ( this._group == null )
					this._group = new EG_ColorChoice_DML();

				return _group;
			}
		}

		#endregion Public properties

		#endregion Properties

		#region Methods

		#region Public methods

		#endregion // Public methods

		#region Internal methods

		#endregion // Internal methods

		#region Private methods

		#region Overrides

		#region ToString
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Overrides

		#endregion Private methods

		#endregion Methods

		#region Events

		#region Public Events

		#endregion // Public Events

		#endregion // Events
	}

	#endregion // CT_ColorEffectBase

	#region CT_PresetShadowEffect

	#region CT_PresetShadowEffectSetPropertyHandler

	#endregion // CT_PresetShadowEffectSetPropertyHandler

	/// <summary>
	/// A preset shadow: a preset value plus optional direction and distance, with its color held in
	/// the inherited group.
	/// </summary>
	internal class CT_PresetShadowEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_PresetShadowEffect() { }

		#endregion Constructors

		#region Constants

		/// <summary>
		/// Read leaves Dir and Dist null when their attributes are absent instead of filling in
		/// these constants, so a missing attribute stays distinguishable from an explicit 0.
		/// </summary>
		internal const int DefaultDir = 0;
		internal const long DefaultDist = 0;

		#endregion // Constants
        
		#region Member Variables

		/// <summary>
		/// Not nullable, so Write always emits prst, defaulting to the enum's zero value if never
		/// set.
		/// </summary>
		private ST_PresetShadowVal prstField;

        private long? distField;

        private int? dirField;

		#endregion Member Variables

		#region Properties

		#region Public Properties

		#region Prst
		public ST_PresetShadowVal Prst
		{
			get
			{
				return this.prstField;
			}
			set
			{
				this.prstField = value;
			}
		}
		#endregion Prst

		#region Dist
		public long? Dist
		{
			get
			{
				return this.distField;
			}
			set
			{
				this.distField = value;
			}
		}
		#endregion Dist

		#region Dir
		public int? Dir
		{
			get
			{
				return this.dirField;
			}
			set
			{
				this.dirField = value;
			}
		}
		#endregion Dir

		#endregion Public Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region Save
		/// <summary>
		/// Opens the element with its attributes, writes the color group as the child, then closes
		/// the element through the writer argument. Write must come first because attributes cannot
		/// follow child content.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			// Arguments are positional and match Write's order (dir, dist, prst), which differs
			// from Read's out order (prst, dist, dir).
			CT_PresetShadowEffect.Write(partManager, elementName, this.Dir, this.Dist, this.Prst);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		/// <summary>
		/// Forwards the id and value unchanged to the color group; this class stores nothing
		/// itself.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion

		#endregion Public Methods

		#region Internal methods

		#region Read
		/// <summary>
		/// Fills the out values from the current element's attributes. An absent prst yields shdw1,
		/// and absent dist or dir yield null.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_PresetShadowVal prst, out long? dist, out int? dir)
		{
			prst = ST_PresetShadowVal.shdw1;
			dist = null;
			dir = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "prst":
						// shdw1 is passed as the default for ParseAttributeEnumValue, so shdw1 is
						// also the starting value when the attribute is missing.
						prst = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PresetShadowVal>(attribute.Value, ST_PresetShadowVal.shdw1);
						break; // end case 'prst'

					case "dist":
						// Parsed with invariant formatting, so "12700" reads the same in every
						// locale. Text that is not an integer, or a value out of range, makes
						// long.Parse throw and ends the read.
						dist = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dist'

					case "dir":
						dir = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dir'
				} 
			}
		}
		#endregion Read
		
		#region Write
		/// <summary>
		/// Opens the element and writes dir, then dist, then prst. The first two are written only
		/// when they have a value; prst is written unconditionally. The element stays open for the
		/// caller's child content and end tag.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, int? dir, long? dist, ST_PresetShadowVal prst)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string attributeValue = null;
			string attributeName = null;

			if (dir != null)
			{
				attributeName = "dir";
				// Invariant formatting keeps the attribute culture-neutral; for example, 5400000
				// is always written as "5400000" with no group separators.
				attributeValue = dir.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (dist != null)
			{
				attributeName = "dist";
				attributeValue = dist.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 


			attributeName = "prst";

			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PresetShadowVal>(prst);

			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
		}
		#endregion Write

		#endregion Internal methods

		#region Private methods

		#region Overrides

		#region ToString
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Overrides

		#endregion Private methods

		#endregion Methods
	}

	#endregion // CT_PresetShadowEffect

	#region CT_OuterShadowEffect

	#region CT_OuterShadowEffectSetPropertyHandler

	#endregion // CT_OuterShadowEffectSetPropertyHandler

	/// <summary>
	/// An outer shadow: blur, distance, direction, scale, skew, alignment and rotation flag, each
	/// optional, with its color held in the inherited group.
	/// </summary>
	internal class CT_OuterShadowEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_OuterShadowEffect() { }

		#endregion Constructors
        
		#region Constants

		internal const bool DefaultRotWithShape = true;
		internal const int DefaultKy = 0;
		internal const int DefaultKx = 0;
		internal const int DefaultSy = 100000;
		internal const int DefaultSx = 100000;
		internal const int DefaultDir = 0;
		internal const long DefaultDist = 0;
		internal const long DefaultBlurRad = 0;
		internal const ST_RectAlignment DefaultAlgn = ST_RectAlignment.b;

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Every attribute field is nullable, so absent attributes are kept as null and Write omits
		/// them instead of writing these constants.
		/// </summary>
		private long? blurRadField;

        private long? distField;

        private int? dirField;

        private int? sxField;

        private int? syField;

        private int? kxField;

        private int? kyField;

        private ST_RectAlignment? algnField;

        private bool? rotWithShapeField;

		#endregion Member Variables

		#region Properties

		#region Public Properties

		#region BlurRad
		public long? BlurRad
		{
			get
			{
				return this.blurRadField;
			}
			set
			{
				this.blurRadField = value;
			}
		}
		#endregion BlurRad

		#region Dist
		public long? Dist
		{
			get
			{
				return this.distField;
			}
			set
			{
				this.distField = value;
			}
		}
		#endregion Dist

		#region Dir
		public int? Dir
		{
			get
			{
				return this.dirField;
			}
			set
			{
				this.dirField = value;
			}
		}
		#endregion Dir

		#region Sx
		public int? Sx
		{
			get
			{
				return this.sxField;
			}
			set
			{
				this.sxField = value;
			}
		}
		#endregion Sx

		#region Sy
		public int? Sy
		{
			get
			{
				return this.syField;
			}
			set
			{
				this.syField = value;
			}
		}
		#endregion Sy

		#region Kx
		public int? Kx
		{
			get
			{
				return this.kxField;
			}
			set
			{
				this.kxField = value;
			}
		}
		#endregion Kx

		#region Ky
		public int? Ky
		{
			get
			{
				return this.kyField;
			}
			set
			{
				this.kyField = value;
			}
		}
		#endregion Ky

		#region Algn
		public ST_RectAlignment? Algn
		{
			get
			{
				return this.algnField;
			}
			set
			{
				this.algnField = value;
			}
		}
		#endregion Algn

		#region RotWithShape
		public bool? RotWithShape
		{
			get
			{
				return this.rotWithShapeField;
			}
			set
			{
				this.rotWithShapeField = value;
			}
		}
		#endregion RotWithShape

		#endregion Public Properties
		#endregion Properties

		#region Methods

		#region Public Methods
		#region Save
		/// <summary>
		/// Same order as the other effects: open the element with its attributes, save the color
		/// group, then end the element through the writer.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			// Passed positionally in Write's alphabetical parameter order, not in the order the
			// properties are declared, so any reordering has to be kept in step on both sides.
			CT_OuterShadowEffect.Write(partManager, elementName, this.Algn, this.BlurRad, this.Dir, this.Dist, this.Kx, this.Ky, this.RotWithShape, this.Sx, this.Sy);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion

		#endregion Public Methods

		#region Internal methods

		#region Read
		/// <summary>
		/// Builds a new instance from the current element's attributes only. Its color group is
		/// left empty, to be filled by later SetProperty calls.
		/// </summary>
		internal static CT_OuterShadowEffect Read(XmlPartManagerBase partManager)
		{


			long? blurRad = null;
			long? dist = null;
			int? dir = null;
			int? sx = null;
			int? sy = null;
			int? kx = null;
			int? ky = null;
			ST_RectAlignment? algn = null;
			bool? rotWithShape = null;

			CT_OuterShadowEffect.Read(partManager, out blurRad, out dist, out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);

			return new CT_OuterShadowEffect()
			{
				BlurRad = blurRad,
				Dist = dist,
				Dir = dir,
				Sx = sx,
				Sy = sy,
				Kx = kx,
				Ky = ky,
				Algn = algn,
				RotWithShape = rotWithShape
			};
		}

		/// <summary>
		/// Resets all nine outputs to null, then sets only those whose attributes appear. An
		/// attribute that appears twice keeps its last value.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out long? blurRad, out long? dist, out int? dir, out int? sx, out int? sy, out int? kx, out int? ky, out ST_RectAlignment? algn, out bool? rotWithShape)
		{
			blurRad = null;
			dist = null;
			dir = null;
			sx = null;
			sy = null;
			kx = null;
			ky = null;
			algn = null;
			rotWithShape = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "blurRad":
						blurRad = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'blurRad'

					case "dist":
						dist = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dist'

					case "dir":
						// dir, sx, sy, kx and ky use int.Parse, so a value beyond the Int32 range
						// throws OverflowException even though blurRad and dist accept Int64.
						dir = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dir'

					case "sx":
						sx = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'sx'

					case "sy":
						sy = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'sy'

					case "kx":
						kx = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'kx'

					case "ky":
						ky = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'ky'

					case "algn":
						// tl is passed as the default for ParseAttributeEnumValue.
						algn = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RectAlignment>(attribute.Value, ST_RectAlignment.tl);
						break; // end case 'algn'

					case "rotWithShape":
						// Conversion from the attribute text to a bool is left to
						// ST_OnOff.ParseBool.
						rotWithShape = ST_OnOff.ParseBool(attribute.Value);
						break; // end case 'rotWithShape'
				} 
			}
		}
		#endregion Read

		#region Write
		/// <summary>
		/// All attribute parameters are optional. They are written in alphabetical name order
		/// (algn, blurRad, dir, dist, kx, ky, rotWithShape, sx, sy), and each is written only when
		/// non-null. For example, passing only sx = 50000 emits just sx="50000" on the opened
		/// element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_RectAlignment? algn = null, long? blurRad = null, int? dir = null, long? dist = null, int? kx = null, int? ky = null, bool? rotWithShape = null, int? sx = null, int? sy = null)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");


			string attributeValue = null;
			string attributeName = null;

			if (algn != null)
			{
				attributeName = "algn";

				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_RectAlignment>(algn.Value);

				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (blurRad != null)
			{
				attributeName = "blurRad";
				attributeValue = blurRad.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (dir != null)
			{
				attributeName = "dir";
				attributeValue = dir.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (dist != null)
			{
				attributeName = "dist";
				attributeValue = dist.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (kx != null)
			{
				attributeName = "kx";
				attributeValue = kx.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (ky != null)
			{
				attributeName = "ky";
				attributeValue = ky.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (rotWithShape != null)
			{
				attributeName = "rotWithShape";
				// ST_OnOff.ToString turns the bool into the attribute's text form, matching the
				// ParseBool used by Read.
				attributeValue = ST_OnOff.ToString(rotWithShape.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (sx != null)
			{
				attributeName = "sx";
				attributeValue = sx.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (sy != null)
			{
				attributeName = "sy";
				attributeValue = sy.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

		}
		#endregion Write

		#endregion Internal methods

		#region Private methods

		#region Overrides

		#region ToString
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Overrides

		#endregion Private methods
		#endregion Methods
	}

	#endregion // CT_OuterShadowEffect

	#region CT_InnerShadowEffect

#region CT_InnerShadowEffectSetPropertyHandler

#endregion // CT_InnerShadowEffectSetPropertyHandler

	/// <summary>
	/// An inner shadow: optional blur radius, distance and direction, with its color held in the
	/// inherited group.
	/// </summary>
	internal class CT_InnerShadowEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_InnerShadowEffect() { }

		#region Member Variables

		#region Constants
		internal const int DefaultDir = 0;
		internal const long DefaultDist = 0;
		internal const long DefaultBlurRad = 0;
		#endregion // Constants

		/// <summary>
		/// Nullable, so a shadow read without these attributes is saved back without them.
		/// </summary>
		private long? blurRadField;

        private long? distField;

        private int? dirField;

		#endregion Member Variables

		#endregion Constructors
 		        
		#region Properties


		#region Public Properties

		#region BlurRad
		public long? BlurRad
		{
			get
			{
				return this.blurRadField;
			}
			set
			{
				this.blurRadField = value;
			}
		}
		#endregion BlurRad

		#region Dist
		public long? Dist
		{
			get
			{
				return this.distField;
			}
			set
			{
				this.distField = value;
			}
		}
		#endregion Dist

		#region Dir
		public int? Dir
		{
			get
			{
				return this.dirField;
			}
			set
			{
				this.dirField = value;
			}
		}
		#endregion Dir
		#endregion Public Properties
		#endregion Properties

		#region Methods


		#region Public Methods

		#region Save
		/// <summary>
		/// Writes the attributes, then the color group, then the end tag through the writer
		/// argument.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			// Matches Write's positional order (blurRad, dir, dist), which differs from Read's out
			// order (blurRad, dist, dir), so arguments must not be copied between the two calls.
			CT_InnerShadowEffect.Write(partManager, elementName, this.BlurRad, this.Dir, this.Dist);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion

		#endregion Public Methods

		#region Internal methods

		#region Read
		/// <summary>
		/// Outputs start as null and are set only for attributes present. Numbers are parsed with
		/// invariant formatting and throw on malformed text.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out long? blurRad, out long? dist, out int? dir)
		{
			blurRad = null;
			dist = null;
			dir = null;


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "blurRad":
						blurRad = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'blurRad'

					case "dist":
						dist = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dist'

					case "dir":
						dir = int.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'dir'
				} 
			}
		}
		#endregion Read
		
		#region Write
		/// <summary>
		/// Opens the element and writes blurRad, dir and dist in that order, skipping any that are
		/// null. The element is left open.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, long? blurRad = null, int? dir = null, long? dist = null)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string attributeValue = null;
			string attributeName = null;

			if (blurRad != null)
			{
				attributeName = "blurRad";
				attributeValue = blurRad.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (dir != null)
			{
				attributeName = "dir";
				attributeValue = dir.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

			if (dist != null)
			{
				attributeName = "dist";
				attributeValue = dist.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

		}
		#endregion Write

		#endregion Internal methods

		#region Private methods

		#region Overrides

		#region ToString
		public override string ToString()
		{
			Type curType = this.GetType();

			if (curType != null)
				return curType.Name;

			return base.ToString();
		}
		#endregion ToString

		#endregion Overrides
		#endregion Private methods

		#endregion Methods
	}

	#endregion // CT_InnerShadowEffect

	#region CT_GlowEffect

#region CT_GlowEffectSetPropertyHandler

#endregion // CT_GlowEffectSetPropertyHandler

	/// <summary>
	/// A glow: an optional radius, with its color held in the inherited group.
	/// </summary>
	internal class CT_GlowEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_GlowEffect() { }

		#endregion Constructors

		#region Constants

		internal const long DefaultRad = 0;
		#endregion // Constants
        
		#region Member Variables

		/// <summary>
		/// Null means the rad attribute is omitted on save.
		/// </summary>
		private long? radField;

		#endregion Member Variables

		#region Properties

		#region Public Properties

		#region Rad
		public long? Rad
		{
			get
			{
				return this.radField;
			}
			set
			{
				this.radField = value;
			}
		}
		#endregion Rad

		#endregion Public Properties

		#endregion Properties

		#region Methods

		#region Public Methods

		#region Save
		/// <summary>
		/// Writes the rad attribute if set, then the color group, then closes the element through
		/// the writer.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GlowEffect.Write(partManager, elementName, this.Rad);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion
		#endregion Public Methods
		#region Internal methods

		#region Read
		/// <summary>
		/// Returns null for rad when the attribute is missing. Otherwise it parses the value with
		/// invariant formatting and throws on malformed text.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out long? rad)
		{
			rad = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "rad":
						rad = long.Parse(attribute.Value, NumberFormatInfo.InvariantInfo);
						break; // end case 'rad'
				} 
			}
		}
		#endregion Read
		
		#region Write
		/// <summary>
		/// Opens the element and writes rad only when it has a value; the caller ends the element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, long? rad = null)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string attributeValue = null;
			string attributeName = null;

			if (rad != null)
			{
				attributeName = "rad";
				attributeValue = rad.Value.ToString(NumberFormatInfo.InvariantInfo);
				partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
			} 

		}
		#endregion Write

		#endregion Internal methods
		#endregion Methods

	}

	#endregion // CT_GlowEffect

	#region CT_GradientStop

#region CT_GradientStopSetPropertyHandler

#endregion // CT_GradientStopSetPropertyHandler


	/// <summary>
	/// A gradient stop: a position plus the color in the inherited group. Unlike the nullable
	/// effect attributes, the position is always written.
	/// </summary>
	internal class CT_GradientStop : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_GradientStop() { }

		#endregion Constructors


		
		#region Properties

		#region Public Properties

		#region Pos
		/// <summary>
		/// Converted to and from attribute text using the document's conformance setting, so the
		/// same stop can be written differently for different conformance classes.
		/// </summary>
		public ST_PositiveFixedPercentage Pos
		{
			get;
			set;
		}
		#endregion Pos

		#endregion Public Properties

		#endregion Properties

		#region Methods

		#region Public Methods
		#region Save
		/// <summary>
		/// Writes the pos attribute, then the color group, then closes the element through the
		/// writer.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			CT_GradientStop.Write(partManager, elementName, this.Pos);

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion

		#endregion Public Methods

		#region Internal methods

		#region Read
		internal static void Read(XmlPartManagerBase partManager, out ST_PositiveFixedPercentage pos)
		{
			// Starts as a freshly constructed value, so a stop without a pos attribute comes back
			// as that default rather than null.
			pos = new ST_PositiveFixedPercentage();


			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attributeName)
				{
					case "pos":
						// Parsing depends on the document's conformance, so the accepted text
						// format follows the document being read.
						pos = ST_PositiveFixedPercentage.Parse(attribute.Value, partManager.DocumentManager.Conformance);
						break; // end case 'pos'
				} 
			}
		}
		#endregion Read
		
		#region Write
		/// <summary>
		/// Opens the element and always writes pos; no check for a missing value is made here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_PositiveFixedPercentage pos)
		{
			// write the start element
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			string attributeValue = null;
			string attributeName = null;

			attributeName = "pos";
			// Formatted for the document's conformance, mirroring the Parse used in Read.
			attributeValue = pos.ToString(partManager.DocumentManager.Conformance);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

		}
		#endregion Write

		#endregion Internal methods

		#endregion Methods

	}

	#endregion // CT_GradientStop

	#region CT_DuotoneEffect

#region CT_DuotoneEffectSetPropertyHandler

#endregion // CT_DuotoneEffectSetPropertyHandler

	/// <summary>
	/// An effect whose only content is the color choice in the inherited group; it has no
	/// attributes of its own.
	/// </summary>
	internal class CT_DuotoneEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_DuotoneEffect() { }

		#endregion Constructors
        
		#region Member Variables

		#endregion Member Variables

		#region Properties

		#endregion Properties

		#region Methods

		#region Public Methods
		#region Save
		/// <summary>
		/// Opens the element directly on the writer argument, since there are no attributes to
		/// write. It then saves the group and closes the element on that same writer.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "a");

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion
		#endregion Public Methods
		#endregion Methods

	}

	#endregion // CT_DuotoneEffect

	#region CT_ColorReplaceEffect

#region CT_ColorReplaceEffectSetPropertyHandler

#endregion // CT_ColorReplaceEffectSetPropertyHandler

	/// <summary>
	/// Carries only the inherited color choice and writes no attributes.
	/// </summary>
	internal class CT_ColorReplaceEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_ColorReplaceEffect() { }

		#endregion Constructors
        
		#region Member Variables

		#endregion Member Variables

		#region Properties

		#endregion Properties
		#region Methods

		#region Public Methods
		#region Save
		/// <summary>
		/// The start tag, the group content and the end tag all go through the writer argument,
		/// keeping the element's nesting on a single writer.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "a");

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion
		#endregion Public Methods
		#endregion Methods

	}

	#endregion // CT_ColorReplaceEffect

	#region CT_AlphaInverseEffect

#region CT_AlphaInverseEffectSetPropertyHandler

#endregion // CT_AlphaInverseEffectSetPropertyHandler


	/// <summary>
	/// Carries only the inherited color choice and writes no attributes.
	/// </summary>
	internal class CT_AlphaInverseEffect : CT_ColorEffectBase, ISupportSetProperty
	{
		#region Constructors      

		public CT_AlphaInverseEffect() { }

		#endregion Constructors


		#region Methods

		#region Public Methods
		#region Save
		/// <summary>
		/// Same sequence as the other attribute-less effects: start tag, color group content, end
		/// tag, all through the writer argument.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer, string elementName)
		{
			writer.WriteStartElement(elementName, "a");

			if (this.Group != null)
				this.Group.Save(partManager, saveManager, writer, null);

			writer.WriteEndElement();
		}
		#endregion Save

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			if (this.Group != null)
				this.Group.SetProperty(propId, value);
		}
		#endregion
		#endregion Public Methods
		#endregion Methods

	}

	#endregion //CT_AlphaInverseEffect
}
