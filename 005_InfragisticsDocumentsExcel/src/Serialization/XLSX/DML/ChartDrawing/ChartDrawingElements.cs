/*
 * Models the chart drawing part of DrawingML: the element and attribute names it uses, the anchors
 * placed on a chart, and the shapes each anchor carries. Child elements are stored through
 * SetProperty calls keyed by ElementPropertyIds, each cast with as. Attributes are handled by
 * static Read methods, which scan the current element's attributes into out parameters, and by
 * static Write methods, which open the element with the "cd" prefix and add the non-null
 * attributes. CT_Drawing_ChartDrawing keeps a lazily created list of anchors, and each anchor
 * lazily creates an EG_ObjectChoices group for its shape, group shape, graphic frame, connector or
 * picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartDrawing
{
	using Core = Infragistics.Documents.OfficeOpenXml.Core;

	#region ChartDrawingElements

	/// <summary>
	/// Defines the tag names used in the schemas contained in the http://schemas.openxmlformats.org/drawingml/2006/chartDrawing namespace.
	/// </summary>
	internal class ChartDrawingElements
	{
		#region Constants

		#region Element Names
		/// <summary>
		/// Every element constant below is this namespace URI, a slash and the local name; for
		/// example absSizeAnchor is the namespace followed by "/absSizeAnchor", so changing
		/// Namespace changes every element name with it.
		/// </summary>
		internal const string Namespace = "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing";
		internal const string absSizeAnchor = Namespace + "/absSizeAnchor";
		internal const string blipFill = Namespace + "/blipFill";
		internal const string cNvCxnSpPr = Namespace + "/cNvCxnSpPr";
		internal const string cNvGraphicFramePr = Namespace + "/cNvGraphicFramePr";
		internal const string cNvGrpSpPr = Namespace + "/cNvGrpSpPr";
		internal const string cNvPicPr = Namespace + "/cNvPicPr";
		internal const string cNvPr = Namespace + "/cNvPr";
		internal const string cNvSpPr = Namespace + "/cNvSpPr";
		internal const string cxnSp = Namespace + "/cxnSp";
		internal const string ext = Namespace + "/ext";
		internal const string from = Namespace + "/from";
		internal const string graphicFrame = Namespace + "/graphicFrame";
		internal const string grpSp = Namespace + "/grpSp";
		internal const string grpSpPr = Namespace + "/grpSpPr";
		internal const string nvCxnSpPr = Namespace + "/nvCxnSpPr";
		internal const string nvGraphicFramePr = Namespace + "/nvGraphicFramePr";
		internal const string nvGrpSpPr = Namespace + "/nvGrpSpPr";
		internal const string nvPicPr = Namespace + "/nvPicPr";
		internal const string nvSpPr = Namespace + "/nvSpPr";
		internal const string pic = Namespace + "/pic";
		internal const string relSizeAnchor = Namespace + "/relSizeAnchor";
		internal const string sp = Namespace + "/sp";
		internal const string spPr = Namespace + "/spPr";
		internal const string style = Namespace + "/style";
		internal const string to = Namespace + "/to";
		internal const string txBody = Namespace + "/txBody";
		internal const string x = Namespace + "/x";
		internal const string xfrm = Namespace + "/xfrm";
		internal const string y = Namespace + "/y";
		#endregion // Element Names
		#endregion //Constants
	}
	#endregion //ChartDrawingElements

	#region CT_GraphicFrameNonVisual

	/// <summary>
	/// Holds a graphic frame's non-visual properties: the general drawing properties in CNvPr and
	/// the frame-specific ones in CNvGraphicFramePr, both filled through SetProperty as child
	/// elements are read.
	/// </summary>
	internal class CT_GraphicFrameNonVisual : ISupportSetProperty
	{

		private CT_NonVisualDrawingProps cNvPrField;

		private CT_NonVisualGraphicFrameProperties cNvGraphicFramePrField;

		public CT_NonVisualDrawingProps CNvPr
		{
			get
			{
				return this.cNvPrField;
			}
			set
			{
				this.cNvPrField = value;
			}
		}

		public CT_NonVisualGraphicFrameProperties CNvGraphicFramePr
		{
			get
			{
				return this.cNvGraphicFramePrField;
			}
			set
			{
				this.cNvGraphicFramePrField = value;
			}
		}

		/// <summary>
		/// Sets a property on the instance that maps to the ElementPropertyId
		/// </summary>
		/// <param name="propId">Property to set.</param>
		/// <param name="value">Value to assign to the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each value is cast with as, so a value of another type stores null rather than
			// throwing; any id not listed falls through and is ignored.
			switch (propId)
			{
				case ElementPropertyIds.CNvGraphicFramePr:
					this.CNvGraphicFramePr = value as CT_NonVisualGraphicFrameProperties;
					break;
				case ElementPropertyIds.CNvPr:
					this.CNvPr = value as CT_NonVisualDrawingProps;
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
	#endregion //CT_GraphicFrameNonVisual

	#region CT_GraphicFrame

	/// <summary>
	/// Child elements arrive through SetProperty, while the macro and fPublished attributes pass
	/// through the static Read and Write methods, which return or take them as parameters and do
	/// not touch an instance.
	/// </summary>
	internal class CT_GraphicFrame : ISupportSetProperty
	{
		/// <summary>
		/// Read does not apply this default; it reports null when the attribute is absent, so code
		/// that compares FPublished with false must treat null as this value.
		/// </summary>
		internal const bool DefaultFPublished = false;

		private CT_GraphicFrameNonVisual nvGraphicFramePrField;

		private CT_Transform2D xfrmField;

		private CT_GraphicalObject graphicField;

		private string macroField;

		/// <summary>
		/// Nullable so that a missing attribute (null) stays distinct from an explicit false.
		/// </summary>
		private Nullable<bool> fPublishedField;

		public CT_GraphicFrameNonVisual NvGraphicFramePr
		{
			get
			{
				return this.nvGraphicFramePrField;
			}
			set
			{
				this.nvGraphicFramePrField = value;
			}
		}

		public CT_Transform2D Xfrm
		{
			get
			{
				return this.xfrmField;
			}
			set
			{
				this.xfrmField = value;
			}
		}

		public CT_GraphicalObject Graphic
		{
			get
			{
				return this.graphicField;
			}
			set
			{
				this.graphicField = value;
			}
		}

		public string Macro
		{
			get
			{
				return this.macroField;
			}
			set
			{
				this.macroField = value;
			}
		}

		public Nullable<bool> FPublished
		{
			get
			{
				return this.fPublishedField;
			}
			set
			{
				this.fPublishedField = value;
			}
		}
		/// <summary>
		/// Scans the attributes of the element the read manager is on, matching each strict
		/// qualified name against the plain attribute names; both outputs start as null, unknown
		/// attributes are skipped, and a repeated attribute keeps its last value.
		/// </summary>
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string macro, out Nullable<bool> fPublished)
		{
			macro = null;
			fPublished = null;
			foreach (Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case ChartDrawingAttributes.macro:
						macro = attr.Value;
						break;

					case ChartDrawingAttributes.fPublished:
						fPublished = Core.ST_OnOff.ParseBool(attr.Value);
						break;

					default:
						break;
				}
			}

		}

		/// <summary>
		/// Opens the element with the chart drawing prefix and writes fPublished, then macro, each
		/// only when non-null; the element is not closed here, so the caller writes the child
		/// elements and ends it afterwards.
		/// </summary>
		internal static void Write(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, Nullable<bool> fPublished = null, string macro = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLChartDrawingUtils.NamespacePrefix);
			string val;
			// An explicit false is still written because only null suppresses the attribute; pass
			// null to omit it.
			if (fPublished != null)
			{
				val = Core.ST_OnOff.ToString(fPublished.Value);
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.fPublished, val);
			}
			if (macro != null)
			{
				val = macro;
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.macro, val);
			}
		}
		/// <summary>
		/// Sets a property on the instance that maps to the ElementPropertyId
		/// </summary>
		/// <param name="propId">Property to set.</param>
		/// <param name="value">Value to assign to the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only the three child elements are handled here; Macro and FPublished cannot be set
			// through this method and must be assigned through their properties.
			switch (propId)
			{
				case ElementPropertyIds.NvGraphicFramePr:
					this.NvGraphicFramePr = value as CT_GraphicFrameNonVisual;
					break;
				case ElementPropertyIds.Xfrm:
					this.Xfrm = value as CT_Transform2D;
					break;
				case ElementPropertyIds.Graphic:
					this.Graphic = value as CT_GraphicalObject;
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
	#region CT_Shape

	/// <summary>
	/// Models a shape inside a chart drawing, with four attributes carried through the static Read
	/// and Write methods and four child elements assigned through SetProperty.
	/// </summary>
	internal class CT_Shape_ChartDrawing : ISupportSetProperty
	{
		internal const bool DefaultFPublished = false;
		/// <summary>
		/// The text-lock default is true, while the fPublished default is false; Read reports null
		/// for a missing fLocksText rather than this value.
		/// </summary>
		internal const bool DefaultFLocksText = true;
		private string _macro;
		private string _textlink;
		private Nullable<bool> _fLocksText;
		private Nullable<bool> _fPublished;

		private CT_ShapeNonVisual _nvSpPr;

		private CT_ShapeProperties_DML _spPr;

		private CT_ShapeStyle _style;

		private CT_TextBody_DML _txBody;

		public CT_Shape_ChartDrawing()
		{

		}


		public string Macro
		{
			get
			{
				return this._macro;
			}
			set
			{
				this._macro = value;
			}
		}

		public string Textlink
		{
			get
			{
				return this._textlink;
			}
			set
			{
				this._textlink = value;
			}
		}

		public Nullable<bool> FLocksText
		{
			get
			{
				return this._fLocksText;
			}
			set
			{
				this._fLocksText = value;
			}
		}

		public Nullable<bool> FPublished
		{
			get
			{
				return this._fPublished;
			}
			set
			{
				this._fPublished = value;
			}
		}

		public CT_ShapeNonVisual NvSpPr
		{
			get
			{
				return this._nvSpPr;
			}
			set
			{
				this._nvSpPr = value;
			}
		}

		public CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this._spPr;
			}
			set
			{
				this._spPr = value;
			}
		}

		public CT_ShapeStyle Style
		{
			get
			{
				return this._style;
			}
			set
			{
				this._style = value;
			}
		}

		public CT_TextBody_DML TxBody
		{
			get
			{
				return this._txBody;
			}
			set
			{
				this._txBody = value;
			}
		}


		/// <summary>
		/// Works like the graphic frame's Read, with textlink and fLocksText added; all four
		/// outputs start null, so a missing attribute can be told apart from a stated one.
		/// </summary>
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out string macro, out string textlink, out Nullable<bool> fLocksText, out Nullable<bool> fPublished)
		{
			macro = null;
			textlink = null;
			fLocksText = null;
			fPublished = null;
			foreach (Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case ChartDrawingAttributes.macro:
						macro = attr.Value;
						break;

					case ChartDrawingAttributes.textlink:
						textlink = attr.Value;
						break;
					case ChartDrawingAttributes.fLocksText:
						fLocksText = Core.ST_OnOff.ParseBool(attr.Value);
						break;
					case ChartDrawingAttributes.fPublished:
						fPublished = Core.ST_OnOff.ParseBool(attr.Value);
						break;

					default:
						break;
				}
			}

		}
		/// <summary>
		/// Attributes go out in the order fLocksText, fPublished, macro, textlink, each only when
		/// non-null, and the element is left open for its child content, as in the graphic frame's
		/// Write.
		/// </summary>
		internal static void Write(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, Nullable<bool> fLocksText = null, Nullable<bool> fPublished = null, string macro = null, string textlink = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, DMLChartDrawingUtils.NamespacePrefix);
			string val;
			if (fLocksText != null)
			{
				val = Core.ST_OnOff.ToString(fLocksText.Value);
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.fLocksText, val);
			}
			if (fPublished != null)
			{
				val = Core.ST_OnOff.ToString(fPublished.Value);
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.fPublished, val);
			}
			if (macro != null)
			{
				val = macro;
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.macro, val);
			}
			if (textlink != null)
			{
				val = textlink;
				partManager.XmlWriteManager.WriteAttribute(ChartDrawingAttributes.textlink, val);
			}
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
				case ElementPropertyIds.NvSpPr:
					this.NvSpPr = value as CT_ShapeNonVisual;
					break;
				// spPr arrives under the SpPr_ChartDrawing id rather than a shared one and is
				// stored as the DrawingML shape properties type.
				case ElementPropertyIds.SpPr_ChartDrawing:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.Style:
					this.Style = value as CT_ShapeStyle;
					break;
				case ElementPropertyIds.TxBody:
					this.TxBody = value as CT_TextBody_DML;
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
	#endregion //CT_Shape

	/// <summary>
	/// Implements a group of elements 
	/// </summary>
	internal class EG_ObjectChoices
	{
		/// <summary>
		///  Initializes a new instance of the EG_ObjectChoices class
		/// </summary>
		public EG_ObjectChoices()
		{
		}
		/// <summary>
		/// Sp holds Core.CT_Shape, not CT_Shape_ChartDrawing. The five properties are independent
		/// slots, and setting one never clears the others, so keeping a single choice populated is
		/// up to the caller.
		/// </summary>
		public Core.CT_Shape Sp
		{
			get;
			set;
		}
		public Core.CT_GroupShape GrpSp
		{
			get;
			set;
		}
		public CT_GraphicFrame GraphicFrame
		{
			get;
			set;
		}
		public Core.CT_Connector CxnSp
		{
			get;
			set;
		}
		public Core.CT_Picture Pic
		{
			get;
			set;
		}

		# region SetProperty
		/// <summary>
		/// Stores the value in the slot for its id, using as casts, so a mismatched type stores
		/// null; ids outside the five are ignored. For that reason callers test HasProperty first,
		/// as the style reference classes do with their colour group.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{

				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GrpSp:
					this.GrpSp = value as Core.CT_GroupShape;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CxnSp:
					this.CxnSp = value as Core.CT_Connector;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GraphicFrame:
					this.GraphicFrame = value as CT_GraphicFrame;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Pic:
					this.Pic = value as Core.CT_Picture;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp:
					this.Sp = value as Core.CT_Shape;
					break;
			}
		}
		#endregion //SetProperty
		#region HasProperty

		/// <summary>
		/// Determines whether the property is part of this group.
		/// </summary>
		/// <returns>Returns true if the instance of the class has the property that maps to the ElementPropertyId value.</returns>
		public bool HasProperty(ElementPropertyIds propId)
		{
			// Lists exactly the ids that SetProperty handles, so a true answer means SetProperty
			// will store the value; keep the two switches in step when adding a choice.
			switch (propId)
			{

				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GrpSp:
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.CxnSp:
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.GraphicFrame:
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Pic:
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp:
					return true;
			}

			return false;
		}
		#endregion //HasProperty

	}// End of class: EG_ObjectChoices

	/// <summary>
	/// Implements a group of elements 
	/// </summary>
	internal class EG_Anchor_ChartDrawing
	{

		/// <summary>
		///  Initializes a new instance of the EG_Anchor_ChartDrawing class.
		/// </summary>
		public EG_Anchor_ChartDrawing()
		{
		}

		/// <summary>
		/// Gets/sets the RelSizeAnchor object.
		/// </summary>
		public CT_RelSizeAnchor RelSizeAnchor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets/sets the AbsSizeAnchor object.
		/// </summary>
		public CT_AbsSizeAnchor AbsSizeAnchor
		{
			get;
			set;
		}
		# region SetProperty
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Same pattern as the object group: a cast with as per id, and any other id is
			// silently ignored.
			switch (propId)
			{
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AbsSizeAnchor:
					this.AbsSizeAnchor = value as CT_AbsSizeAnchor;
					break;
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RelSizeAnchor:
					this.RelSizeAnchor = value as CT_RelSizeAnchor;
					break;
			}
		}
		#endregion //SetProperty
		#region HasProperty

		/// <summary>
		/// Determines whether the property is part of this group.
		/// </summary>
		/// <returns>Returns true if the instance of the class has the property that maps to the ElementPropertyId value.</returns>
		public bool HasProperty(ElementPropertyIds propId)
		{
			// Answers true only for the two anchor ids that SetProperty above accepts.
			switch (propId)
			{
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.AbsSizeAnchor:
				case global::Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RelSizeAnchor:
					return true;
			}

			return false;
		}

		#endregion //HasProperty
	}// End of class: EG_Anchor_ChartDrawing

	/// <summary>
	/// Shared base for anchors, holding a From marker and a shape group; the protected constructor
	/// means only derived anchors such as CT_RelSizeAnchor can be created.
	/// </summary>
	internal class CT_ChartDrawingAnchorBase
	{
		private EG_ObjectChoices _group;

		protected CT_ChartDrawingAnchorBase()
		{
		}

		public CT_Marker From
		{
			get;
			set;
		}
		/// <summary>
		/// Created on first read, so Group is never null and SetProperty calls for shapes can be
		/// forwarded to it without a null check.
		/// </summary>
		public EG_ObjectChoices Group
		{
			get
			{
				if (_group == null)
					_group = new EG_ObjectChoices();
				return _group;
			}
		}

	}// End of class: CT_ChartDrawingAnchorBase


	/// <summary>
	/// Adds a To marker to the inherited From, so the anchored object's extent is given by two
	/// markers rather than by a size.
	/// </summary>
	internal class CT_RelSizeAnchor : CT_ChartDrawingAnchorBase
	{
		/// <summary>
		///  Initializes a new instance of the CT_RelSizeAnchor class.
		/// </summary>
		public CT_RelSizeAnchor()
		{
		}

		public CT_Marker To
		{
			get;
			set;
		}



		/// <summary>
		/// Returns a string with the name of the object type
		/// </summary>
		public override string ToString()
		{
			// GetType returns the runtime type, so this reports "CT_RelSizeAnchor" even when the
			// object is held through its base type.
			Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}
	/// <summary>
	/// Does not derive from CT_ChartDrawingAnchorBase; it keeps its own From marker and group, and
	/// gives its extent as a size in Ext instead of a To marker.
	/// </summary>
	internal class CT_AbsSizeAnchor
	{
		private object itemField;

		private EG_ObjectChoices _group;

		private CT_Marker _from;

		private Core.CT_PositiveSize2D _ext;

		private Core.CT_Shape _sp;

		private Core.CT_GroupShape _grpSp;

		private CT_GraphicFrame _graphicFrame;

		private Core.CT_Connector _cxnSp;

		private Core.CT_Picture _pic;

		/// <summary>
		///  Initializes a new instance of the CT_AbsSizeAnchor class.
		/// </summary>
		public CT_AbsSizeAnchor()
		{
		}

		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}

		/// <summary>
		/// Lazily created like the base class group. Its shape slots are separate from the Sp,
		/// GrpSp, GraphicFrame, CxnSp and Pic properties below, so setting one does not change the
		/// other.
		/// </summary>
		public EG_ObjectChoices Group
		{
			get
			{
				if (_group == null)
					_group = new EG_ObjectChoices();
				return _group;
			}
		}
		public CT_Marker From
		{
			get
			{
				return this._from;
			}
			set
			{
				this._from = value;
			}
		}

		public Core.CT_PositiveSize2D Ext
		{
			get
			{
				return this._ext;
			}
			set
			{
				this._ext = value;
			}
		}

		public Core.CT_Shape Sp
		{
			get
			{
				return this._sp;
			}
			set
			{
				this._sp = value;
			}
		}

		public Core.CT_GroupShape GrpSp
		{
			get
			{
				return this._grpSp;
			}
			set
			{
				this._grpSp = value;
			}
		}

		public CT_GraphicFrame GraphicFrame
		{
			get
			{
				return this._graphicFrame;
			}
			set
			{
				this._graphicFrame = value;
			}
		}

		public Core.CT_Connector CxnSp
		{
			get
			{
				return this._cxnSp;
			}
			set
			{
				this._cxnSp = value;
			}
		}

		public Core.CT_Picture Pic
		{
			get
			{
				return this._pic;
			}
			set
			{
				this._pic = value;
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
	} // End of class: CT_AbsSizeAnchor

	#region CT_Drawing_ChartDrawing

	/// <summary>
	/// Root of a chart drawing part, holding its anchors in the order they are added.
	/// </summary>
	internal class CT_Drawing_ChartDrawing
	{
		private List<CT_ChartDrawingAnchorBase> _anchors;

		/// <summary>
		///  Initializes a new instance of the CT_Drawing_ChartDrawing class.
		/// </summary>
		public CT_Drawing_ChartDrawing()
		{
		}

		/// <summary>
		/// Created on first access, so callers can add anchors straight to this list without
		/// creating it first.
		/// </summary>
		public List<CT_ChartDrawingAnchorBase> Anchors
		{
			get
			{
				if (_anchors == null)
					_anchors = new List<CT_ChartDrawingAnchorBase>();

				return _anchors;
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

	#endregion //CT_Drawing_ChartDrawing

}
