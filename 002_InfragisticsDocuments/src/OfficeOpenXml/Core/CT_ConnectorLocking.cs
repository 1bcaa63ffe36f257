namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Connector Shape Locking Properties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_ConnectorLocking
	{
		#region Public Properties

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
		/// noRot
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoRot { get; set; }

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

		/// <summary>
		/// noEditPoints
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoEditPoints { get; set; }

		/// <summary>
		/// noAdjustHandles
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoAdjustHandles { get; set; }

		/// <summary>
		/// noChangeArrowheads
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoChangeArrowheads { get; set; }

		/// <summary>
		/// noChangeShapeType
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoChangeShapeType { get; set; }


		#endregion // Public Properties
	}
}
