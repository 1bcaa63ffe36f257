/*
 * One drawing path: an ordered, mutable command list plus optional W, H, Fill, Stroke and
 * ExtrusionOk, where null means unset.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Path2D
	{
		#region Member Variables

		/// <summary>
		/// Created eagerly and exposed without a setter, so Commands is never null and callers add
		/// to this list.
		/// </summary>
		private List<IPath2DCommand> _commands = new List<IPath2DCommand>();

		#endregion //Member Variables

		#region Public Properties

		public List<IPath2DCommand> Commands
		{
			get { return _commands; }
		}

		public ST_PositiveCoordinate? W { get; set; }

		public ST_PositiveCoordinate? H { get; set; }

		public ST_PathFillMode? Fill { get; set; }

		public bool? Stroke { get; set; }

		public bool? ExtrusionOk { get; set; }

		#endregion //Public Properties
	}
}
