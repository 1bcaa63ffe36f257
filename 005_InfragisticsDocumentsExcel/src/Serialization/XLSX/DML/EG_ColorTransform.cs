/*
 * Holds the optional colour-transform children of a DrawingML colour and converts them to and from
 * the workbook model. SetProperty stores a child object under its property id, and HasProperty
 * reports which ids this group accepts. Save writes every non-null child under its own fixed
 * qualified name. ToWorkbookColorTransform and InitializeFrom convert between this group and a
 * WorkbookColorTransform in each direction, but only Alpha, LumMod, LumOff and Shade take part in
 * that conversion. The other children are only stored and written.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Every child is optional. A null property means the child is absent, and both Save and the
	/// conversions skip null children.
	/// </summary>
	internal class EG_ColorTransform
	{
		#region Constructor

		public EG_ColorTransform()
		{
		}
		#endregion // Constructor
	
		#region Properties

		/// <summary>
		/// The property types differ (percentages of several kinds and angles), so SetProperty must
		/// cast to each property's exact type or the property ends up null.
		/// </summary>
		public CT_PositiveFixedPercentage Alpha { get; set; }
		public CT_PositivePercentage AlphaMod { get; set; }
		public CT_FixedPercentage AlphaOff { get; set; }
		public CT_Percentage Blue { get; set; }
		public CT_Percentage BlueMod { get; set; }
		public CT_Percentage BlueOff { get; set; }
		public CT_ComplementTransform Comp { get; set; }
		public CT_GammaTransform Gamma { get; set; }
		public CT_GrayscaleTransform Gray { get; set; }
		public CT_Percentage Green { get; set; }
		public CT_Percentage GreenMod { get; set; }
		public CT_Percentage GreenOff { get; set; }
		public CT_PositiveFixedAngle Hue { get; set; }
		public CT_PositivePercentage HueMod { get; set; }
		public CT_Angle HueOff { get; set; }
		public CT_InverseTransform Inv { get; set; }
		public CT_InverseGammaTransform InvGamma { get; set; }
		public CT_Percentage Lum { get; set; }
		public CT_Percentage LumMod { get; set; }
		public CT_Percentage LumOff { get; set; }
		public CT_Percentage Red { get; set; }
		public CT_Percentage RedMod { get; set; }
		public CT_Percentage RedOff { get; set; }
		public CT_Percentage Sat { get; set; }
		public CT_Percentage SatMod { get; set; }
		public CT_Percentage SatOff { get; set; }
		public CT_PositiveFixedPercentage Shade { get; set; }
		public CT_PositiveFixedPercentage Tint { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Checks each property in a fixed order and writes only the non-null ones, so the order of
		/// these blocks sets the order of the children in the output. An instance with nothing set
		/// writes nothing.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
		{
			// The first six children go through DMLUtils static helpers that take only the part
			// manager and the name. From Comp onward, each child writes itself through its own
			// Save.
			if (this.Alpha != null)
			{
				DMLUtils.Write_CT_PositiveFixedPercentage(partManager, Alpha, "http://purl.oclc.org/ooxml/drawingml/main/alpha");
			}
			
			if (this.AlphaMod != null)
			{
				DMLUtils.Write_CT_PositivePercentage(partManager, AlphaMod, "http://purl.oclc.org/ooxml/drawingml/main/alphaMod");
			}
			
			if (this.AlphaOff != null)
			{
				DMLUtils.Write_CT_FixedPercentage(partManager, AlphaOff, "http://purl.oclc.org/ooxml/drawingml/main/alphaOff");
			}
			
			if (this.Blue != null)
			{
				DMLUtils.Write_CT_Percentage(partManager, Blue, "http://purl.oclc.org/ooxml/drawingml/main/blue");
			}
			
			if (this.BlueMod != null)
			{
				DMLUtils.Write_CT_Percentage(partManager, BlueMod, "http://purl.oclc.org/ooxml/drawingml/main/blueMod");
			}
			
			if (this.BlueOff != null)
			{
				DMLUtils.Write_CT_Percentage(partManager, BlueOff, "http://purl.oclc.org/ooxml/drawingml/main/blueOff");
			}
			
			if (this.Comp != null)
			{
				Comp.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/comp");
			}
			
			if (this.Gamma != null)
			{
				Gamma.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gamma");
			}
			
			if (this.Gray != null)
			{
				Gray.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/gray");
			}
			
			if (this.Green != null)
			{
				Green.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/green");
			}
			
			if (this.GreenMod != null)
			{
				GreenMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/greenMod");
			}
			
			if (this.GreenOff != null)
			{
				GreenOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/greenOff");
			}
			
			if (this.Hue != null)
			{
				Hue.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hue");
			}
			
			if (this.HueMod != null)
			{
				HueMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hueMod");
			}
			
			if (this.HueOff != null)
			{
				HueOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/hueOff");
			}
			
			if (this.Inv != null)
			{
				Inv.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/inv");
			}
			
			if (this.InvGamma != null)
			{
				InvGamma.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/invGamma");
			}
			
			if (this.Lum != null)
			{
				Lum.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lum");
			}
			
			if (this.LumMod != null)
			{
				LumMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lumMod");
			}
			
			if (this.LumOff != null)
			{
				LumOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/lumOff");
			}
			
			if (this.Red != null)
			{
				Red.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/red");
			}
			
			if (this.RedMod != null)
			{
				RedMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/redMod");
			}
			
			if (this.RedOff != null)
			{
				RedOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/redOff");
			}
			
			if (this.Sat != null)
			{
				Sat.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/sat");
			}
			
			if (this.SatMod != null)
			{
				SatMod.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/satMod");
			}
			
			if (this.SatOff != null)
			{
				SatOff.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/satOff");
			}
			
			if (this.Shade != null)
			{
				Shade.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/shade");
			}
			
			if (this.Tint != null)
			{
				Tint.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/tint");
			}
			
		}
		#endregion // Save
		#endregion // Public

		#region Internal

		#region SetProperty
		/// <summary>
		/// Assigns the value to the property chosen by propId using an 'as' cast. A value of the
		/// wrong type, or null, leaves that property null instead of throwing, so passing null
		/// clears a child. Ids not listed fall to the default and change nothing.
		/// </summary>
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Several ids share a CT type (all the Red, Green, Blue, Lum and Sat variants are
				// CT_Percentage), so the id, not the value's type, decides which property is set.
				case ElementPropertyIds.Alpha:
					this.Alpha = value as CT_PositiveFixedPercentage;
					break;
				case ElementPropertyIds.AlphaMod:
					this.AlphaMod = value as CT_PositivePercentage;
					break;
				case ElementPropertyIds.AlphaOff:
					this.AlphaOff = value as CT_FixedPercentage;
					break;
				case ElementPropertyIds.Blue:
					this.Blue = value as CT_Percentage;
					break;
				case ElementPropertyIds.BlueMod:
					this.BlueMod = value as CT_Percentage;
					break;
				case ElementPropertyIds.BlueOff:
					this.BlueOff = value as CT_Percentage;
					break;
				case ElementPropertyIds.Comp:
					this.Comp = value as CT_ComplementTransform;
					break;
				case ElementPropertyIds.Gamma:
					this.Gamma = value as CT_GammaTransform;
					break;
				case ElementPropertyIds.Gray:
					this.Gray = value as CT_GrayscaleTransform;
					break;
				case ElementPropertyIds.Green:
					this.Green = value as CT_Percentage;
					break;
				case ElementPropertyIds.GreenMod:
					this.GreenMod = value as CT_Percentage;
					break;
				case ElementPropertyIds.GreenOff:
					this.GreenOff = value as CT_Percentage;
					break;
				case ElementPropertyIds.Hue:
					this.Hue = value as CT_PositiveFixedAngle;
					break;
				case ElementPropertyIds.HueMod:
					this.HueMod = value as CT_PositivePercentage;
					break;
				case ElementPropertyIds.HueOff:
					this.HueOff = value as CT_Angle;
					break;
				case ElementPropertyIds.Inv:
					this.Inv = value as CT_InverseTransform;
					break;
				case ElementPropertyIds.InvGamma:
					this.InvGamma = value as CT_InverseGammaTransform;
					break;
				case ElementPropertyIds.Lum:
					this.Lum = value as CT_Percentage;
					break;
				case ElementPropertyIds.LumMod:
					this.LumMod = value as CT_Percentage;
					break;
				case ElementPropertyIds.LumOff:
					this.LumOff = value as CT_Percentage;
					break;
				case ElementPropertyIds.Red:
					this.Red = value as CT_Percentage;
					break;
				case ElementPropertyIds.RedMod:
					this.RedMod = value as CT_Percentage;
					break;
				case ElementPropertyIds.RedOff:
					this.RedOff = value as CT_Percentage;
					break;
				case ElementPropertyIds.Sat:
					this.Sat = value as CT_Percentage;
					break;
				case ElementPropertyIds.SatMod:
					this.SatMod = value as CT_Percentage;
					break;
				case ElementPropertyIds.SatOff:
					this.SatOff = value as CT_Percentage;
					break;
				case ElementPropertyIds.Shade:
					this.Shade = value as CT_PositiveFixedPercentage;
					break;
				case ElementPropertyIds.Tint:
					this.Tint = value as CT_PositiveFixedPercentage;
					break;
				default:
					break;
			}
		}
		#endregion // SetProperty

		#region HasProperty
		/// <summary>
		/// Returns true for exactly the ids that SetProperty assigns, and false for any other id. A
		/// new child needs a case here, a case in SetProperty and a block in Save, or it will not
		/// be accepted or not be written.
		/// </summary>
		public
			bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.Alpha:
				case ElementPropertyIds.AlphaMod:
				case ElementPropertyIds.AlphaOff:
				case ElementPropertyIds.Blue:
				case ElementPropertyIds.BlueMod:
				case ElementPropertyIds.BlueOff:
				case ElementPropertyIds.Comp:
				case ElementPropertyIds.Gamma:
				case ElementPropertyIds.Gray:
				case ElementPropertyIds.Green:
				case ElementPropertyIds.GreenMod:
				case ElementPropertyIds.GreenOff:
				case ElementPropertyIds.Hue:
				case ElementPropertyIds.HueMod:
				case ElementPropertyIds.HueOff:
				case ElementPropertyIds.Inv:
				case ElementPropertyIds.InvGamma:
				case ElementPropertyIds.Lum:
				case ElementPropertyIds.LumMod:
				case ElementPropertyIds.LumOff:
				case ElementPropertyIds.Red:
				case ElementPropertyIds.RedMod:
				case ElementPropertyIds.RedOff:
				case ElementPropertyIds.Sat:
				case ElementPropertyIds.SatMod:
				case ElementPropertyIds.SatOff:
				case ElementPropertyIds.Shade:
				case ElementPropertyIds.Tint:
					return true;
				default:
					return false;
			}
		}
		#endregion // HasProperty

		#region ToWorkbookColorTransform
		/// <summary>
		/// Builds the model-side transform from Alpha, LumMod, LumOff and Shade only, each turned
		/// into a fraction by ST_Percentage.ToFraction. Every other child is left out of the
		/// result.
		/// </summary>
		public WorkbookColorTransform ToWorkbookColorTransform()
		{
			// If none of those four is set, the result is null rather than an empty transform. For
			// example, an instance carrying only Tint or SatMod returns null.
			if (null == Alpha &&
				null == LumMod &&
				null == LumOff &&
				null == Shade)
				return null;

			// Each value stays null unless its child is present, so the returned transform marks
			// absent children with null rather than a number.
			double? alpha = null, lumMod = null, lumOff = null, shade = null;

			// Alpha and Shade hold ST_PositiveFixedPercentage values, so they are cast to
			// ST_Percentage before conversion. LumMod and LumOff already hold ST_Percentage.
			if (null != Alpha)
				alpha = ST_Percentage.ToFraction((ST_Percentage)Alpha.Value);

			if (null != LumMod)
				lumMod = ST_Percentage.ToFraction(LumMod.Value);

			if (null != LumOff)
				lumOff = ST_Percentage.ToFraction(LumOff.Value);

			if (null != Shade)
				shade = ST_Percentage.ToFraction((ST_Percentage)Shade.Value);

			WorkbookColorTransform transform = new WorkbookColorTransform()
				{
					Alpha = alpha,
					LuminanceModulation = lumMod,
					LuminanceOffset = lumOff,
					Shade = shade
				};
			return transform;
		}
		#endregion // ToWorkbookColorTransform

		#region InitializeFrom
		/// <summary>
		/// Does the reverse of ToWorkbookColorTransform. It fills Alpha, LumMod, LumOff and Shade
		/// from the transform's nullable fractions through ST_Percentage.FromFraction, putting each
		/// into a newly created CT object.
		/// </summary>
		public void InitializeFrom(WorkbookColorTransform transform)
		{
			// A null transform, or one whose ShouldSerialize returns false, leaves this instance
			// unchanged.
			if (null == transform || !transform.ShouldSerialize())
				return;

			// Only non-null values are copied, and properties whose source value is null are not
			// cleared. For example, a transform with only Alpha set replaces Alpha and keeps any
			// LumMod already present.
			if (transform.Alpha != null)
				Alpha = new CT_PositiveFixedPercentage() {  Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(transform.Alpha.Value) };

			// LumMod and LumOff are CT_Percentage, so no cast is needed. Passing the result back
			// through ToWorkbookColorTransform gives a transform with the same four values set.
			if (transform.LuminanceModulation != null)
				LumMod = new CT_Percentage() { Value = ST_Percentage.FromFraction(transform.LuminanceModulation.Value) };

			if (transform.LuminanceOffset != null)
				LumOff = new CT_Percentage() { Value = ST_Percentage.FromFraction(transform.LuminanceOffset.Value) };

			if (transform.Shade != null)
				Shade = new CT_PositiveFixedPercentage() { Value = (ST_PositiveFixedPercentage)ST_Percentage.FromFraction(transform.Shade.Value) };
        }
        #endregion // InitializeFrom
        #endregion // Internal
        #endregion // Methods
    }
}
