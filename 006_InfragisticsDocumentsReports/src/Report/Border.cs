using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Specifies a border.
	/// </summary>
	public class Border
	{
		/// <summary>
		/// Internal empty border with no pen, created on demand by the Borders getters for sides
		/// that were never set.
		/// </summary>
		internal Border()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Border"/> class with the specified <paramref name="pen"/>.
		/// </summary>
		/// <param name="pen">The pen to use when drawing the border.</param>
		public Border( Pen pen )
		{
			_pen = pen;
		}

		/// <summary>
		/// Gets the pen to use when drawing the border.
		/// </summary>
		public Pen Pen
		{
			get { return _pen; }
		}
		private Pen _pen;
	}
}
