namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Group Shape Locking Properties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GroupLocking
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
		/// noUngrp
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool NoUngrp { get; set; }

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

		#endregion // Public Properties
	}
}
