namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
    /// Returns or sets a subclass of <see cref="ChartFillBase"/> that represents a solid color fill on an element of the chart.
    /// </summary>
    /// <seealso cref="ChartGradientFill"/>
    /// <seealso cref="ChartEmptyFill"/>
    public class ChartSolidFill : ChartFillBase
    {
        #region Fields

        private WorkbookColorInfo _color;

        #endregion //Fields

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="ChartSolidFill"/> class.
        /// </summary>
        /// <param name="color">The color used to fill the element.</param>
        public ChartSolidFill(WorkbookColorInfo color)
            : base(null)
        {
            this._color = color;
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// The transform is only created if at least one modifier is given; otherwise the theme
        /// color is used as it is.
        /// </summary>
        internal static ChartSolidFill Create(
            WorkbookThemeColorType themeColorType,
            double? alpha = null,
            double? lumMod = null,
            double? lumOff = null)
        {
            WorkbookColorTransform transform = null;

            if (alpha.HasValue || lumMod.HasValue || lumOff.HasValue)
                transform = new WorkbookColorTransform(alpha, lumMod, lumOff, null);

            WorkbookColorInfo colorInfo = new WorkbookColorInfo(themeColorType, transform);
            return new ChartSolidFill(colorInfo);
        }

        #endregion //Methods

        #region Properties

        /// <summary>
        /// Gets the color of the fill.
        /// </summary>
        public WorkbookColorInfo Color
        {
            get { return this._color; }
        }

        #endregion //Properties
    }
}
