namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Graphic Object Shape Locking
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GraphicalObjectFrameLocking
	{
		#region Public Properties

		/// <summary>
		/// noDrilldown
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoDrilldown { get; set; }

		/// <summary>
		/// noGrp
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoGrp { get; set; }

		/// <summary>
		/// noSelect
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoSelect { get; set; }

		/// <summary>
		/// noChangeAspect
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoChangeAspect { get; set; }

		/// <summary>
		/// noMove
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoMove { get; set; }

		/// <summary>
		/// noResize
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoResize { get; set; }
		#endregion // Public Properties
	}
}
