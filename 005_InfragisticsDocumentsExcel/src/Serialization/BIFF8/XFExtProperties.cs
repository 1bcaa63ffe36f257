/*
 * Represents the extended format properties of a cell format, namely the colors and the gradient
 * fill, so they can be applied while loading and written back while saving. Each kind comes in two
 * forms: one holding a ready value (ExtPropColor, ExtPropGradientFill) and one holding raw data
 * read from the stream (the Loaded classes). The raw form is turned into a workbook value only
 * when GetColor or GetGradient is called with a workbook. ApplyTo and Save both get the value
 * through that same hook, and ExtType decides which format member is set or how the value is
 * written.
 */
using System.Drawing;
using Infragistics.Shared;
namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	#region XFExtGradientInfo

	/// <summary>
	/// Holds gradient fields exactly as read, with no conversion; ExtPropGradientFillLoaded passes
	/// this object with a workbook to Utilities.ResolveXFExtGradient to get a CellFillGradient.
	/// </summary>
	internal class XFExtGradientInfo
	{
		#region Members
		
		public int type;

		public double numDegree;
		
		public double numFillToLeft;
		
		public double numFillToRight;
		
		public double numFillToTop;
		
		public double numFillToBottom;
		
		public GradStopInfo[] rgGradStops;

		#endregion // Members

	} // XFExtGradientInfo

	#endregion // XFExtGradientInfo

	#region XFPropColorInfo class

	/// <summary>
	/// Represents color information given by the properties grbitTemp, icv, nTintShade and dwRgba of the XFExt structure.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Color info is defined differently depending on whether or not it is being defined within an <see cref="XFExt"/> structure versus a <see cref="CF12"/> structure.
	/// </para>
	/// </remarks>
	internal class XFPropColorInfo
	{
		#region Members

		/// <summary>
		/// These values are kept raw and only become a WorkbookColorInfo through
		/// Utilities.ResolveXFPropColor, which also needs the workbook.
		/// </summary>
		public byte flags;
		public byte icv;
		public short nTintShade;
		public uint dwRgba;

		#endregion // Members
	}

	#endregion // XFPropColorInfo class

    #region ExtProp

    /// <summary>
    /// One extended property of a cell format: ApplyTo writes it into a WorksheetCellFormatData
    /// during load, ExtType says which property it is, and Save writes it to a record stream.
    /// </summary>
    internal abstract class ExtProp
    {
        public abstract void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData);
        public abstract ExtPropType ExtType { get; }
        public abstract void Save(IBiffRecordStream stream);
    }

    #endregion // ExtProp
				
	  #region ExtPropColorBase

    internal abstract class ExtPropColorBase : ExtProp
    {
        /// <summary>
        /// Fixed at construction; it selects both the format member ApplyTo sets and the
        /// ColorableItem that Save writes with.
        /// </summary>
        private ExtPropType _extType;

        public abstract WorkbookColorInfo GetColor(Workbook workbook);

        protected ExtPropColorBase(ExtPropType extType)
        {
            _extType = extType;
        }

        /// <summary>
        /// The color is resolved once against the load manager's workbook, then stored in the
        /// member that ExtType names; types with no case here, such as GradientFill, leave the
        /// format unchanged.
        /// </summary>
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            WorkbookColorInfo color = this.GetColor(loadManager.Workbook);

            switch (this.ExtType)
            {
                case ExtPropType.ForegroundColor:
                case ExtPropType.BackgroundColor:
                    {
                        // Foreground and background colors only take effect on a pattern fill; if
                        // Fill is null or another fill type, such as a gradient, the color is
                        // dropped.
                        CellFillPattern pattern = formatData.Fill as CellFillPattern;

                        if (pattern != null)
                        {
                            WorkbookColorInfo bgColor = pattern.GetFileFormatBackgroundColorInfo(formatData);
                            WorkbookColorInfo fgColor = pattern.GetFileFormatForegroundColorInfo(formatData);

                            if (this.ExtType == ExtPropType.BackgroundColor)
                                bgColor = color;
                            else
                                fgColor = color;

                            // A new pattern is built that takes the other color from the current
                            // pattern and keeps the pattern style, so only the side named by
                            // ExtType changes. Example: a BackgroundColor property on a pattern
                            // with foreground A and background B yields foreground A and
                            // background set to the new color.
                            formatData.Fill = new CellFillPattern(bgColor, fgColor, pattern.PatternStyle, formatData, true);
                        }
                    }
                    break;

                case ExtPropType.BottomBorderColor:
                    formatData.BottomBorderColorInfo = color;
                    break;

                case ExtPropType.CellTextColor:
                    formatData.Font.ColorInfo = color;
                    break;

                case ExtPropType.DiagonalBorderColor:
                    formatData.DiagonalBorderColorInfo = color;
                    break;

                case ExtPropType.LeftBorderColor:
                    formatData.LeftBorderColorInfo = color;
                    break;

                case ExtPropType.RightBorderColor:
                    formatData.RightBorderColorInfo = color;
                    break;

                case ExtPropType.TopBorderColor:
                    formatData.TopBorderColorInfo = color;
                    break;
            }
        }	    

        public override ExtPropType ExtType
        {
            get { return _extType; }
        }

	      /// <summary>
	      /// Maps ExtType to the ColorableItem the writer expects: fill colors go to CellFill,
	      /// every border side to CellBorder, text color to CellFont, and any other type also falls
	      /// back to CellFill. The color is resolved against the save manager's workbook.
	      /// </summary>
	      public override void Save(IBiffRecordStream stream)
	      {
		      ColorableItem colorableItem;

		      switch (this.ExtType)
		      {
			      case ExtPropType.ForegroundColor:
			      case ExtPropType.BackgroundColor:
				      colorableItem = ColorableItem.CellFill;
				      break;
			      case ExtPropType.BottomBorderColor:
			      case ExtPropType.DiagonalBorderColor:
			      case ExtPropType.LeftBorderColor:
			      case ExtPropType.RightBorderColor:
			      case ExtPropType.TopBorderColor:
				      colorableItem = ColorableItem.CellBorder;
				      break;
			      case ExtPropType.CellTextColor:
				      colorableItem = ColorableItem.CellFont;
				      break;
			      default:
				      colorableItem = ColorableItem.CellFill;
				      break;
		      }

		      stream.WriteFullColorExt(this.GetColor(stream.SaveManager.Workbook), colorableItem);
	      }
    }	    
	
	    #endregion // ExtPropColorBase
			
			#region ExtPropColor

    internal class ExtPropColor : ExtPropColorBase
    {
        private WorkbookColorInfo _colorInfo;

        public ExtPropColor(WorkbookColorInfo colorInfo, ExtPropType extType)
            : base(extType)
        {
            _colorInfo = colorInfo;
        }

        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return _colorInfo;
        }
    }	    
			
			#endregion // ExtPropColor
			
			#region ExtPropColorLoaded class

    internal class ExtPropColorLoaded : ExtPropColorBase
    {
        private FullColorExtInfo _colorInfo;

        public ExtPropColorLoaded(FullColorExtInfo colorInfo, ExtPropType extType)
            : base(extType)
        {
            _colorInfo = colorInfo;
        }

        /// <summary>
        /// Resolution is done anew on every call against the workbook passed in; nothing is cached,
        /// so loading and saving each pay for it.
        /// </summary>
        public override WorkbookColorInfo GetColor(Workbook workbook)
        {
            return Utilities.ResolveFullColorExt(workbook, _colorInfo);
        }
    }

			#endregion // ExtPropColorLoaded class
			
	 #region ExtPropGradientFillBase class

    internal abstract class ExtPropGradientFillBase : ExtProp
    {
        public abstract CellFillGradient GetGradient(Workbook workbook);

        /// <summary>
        /// Replaces whatever fill the format had, pattern or not, with the gradient.
        /// </summary>
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            formatData.Fill = this.GetGradient(loadManager.Workbook);
        }

	      public override void Save(IBiffRecordStream stream)
	      {
		      stream.WriteXFExtGradient(this.GetGradient(stream.SaveManager.Workbook));
	      }
    }

			#endregion // ExtPropGradientFillBase class
						
			#region ExtPropGradientFill class

    internal class ExtPropGradientFill : ExtPropGradientFillBase
    {
        private CellFillGradient _gradientFill;

        public ExtPropGradientFill(CellFillGradient gradientFill)
        {
            _gradientFill = gradientFill;
        }

        /// <summary>
        /// Assigns the stored gradient directly instead of going through GetGradient; the result is
        /// the same because GetGradient returns this same field.
        /// </summary>
        public override void ApplyTo(WorkbookLoadManager loadManager, WorksheetCellFormatData formatData)
        {
            formatData.Fill = _gradientFill;
        }	    

        public override CellFillGradient GetGradient(Workbook workbook)
        {
            return _gradientFill;
        }

        public override ExtPropType ExtType
        {
            get { return ExtPropType.GradientFill; }
        }

        public override void Save(IBiffRecordStream stream)
        {
            stream.WriteXFExtGradient(_gradientFill);
        }
    }

			#endregion // ExtPropGradientFill class
						
			#region ExtPropGradientFillLoaded class

    internal class ExtPropGradientFillLoaded : ExtPropGradientFillBase
    {
        private XFExtGradientInfo _gradientInfo;

        public ExtPropGradientFillLoaded(XFExtGradientInfo gradientInfo)
        {
            _gradientInfo = gradientInfo;
        }	    

        /// <summary>
        /// Does not override ApplyTo or Save, so both base methods rebuild the gradient from the
        /// raw info through this method each time.
        /// </summary>
        public override CellFillGradient GetGradient(Workbook workbook)
        {
            return Utilities.ResolveXFExtGradient(workbook, _gradientInfo);
        }

        public override ExtPropType ExtType
        {
            get { return ExtPropType.GradientFill; }
        }
    }

			#endregion // ExtPropGradientFillLoaded class
} // namespace Infragistics.Documents.Excel.Serialization.BIFF8
