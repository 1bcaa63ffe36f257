/*
 * A custom dash pattern held as an ordered list of dash stops, acting as one
 * IEG_LineDashProperties variant in line-dash visitor dispatch.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_DashStopList
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_DashStopList : IEG_LineDashProperties
	{
		#region Private Members
		/// <summary>
		/// Created once with the instance and never replaced, so Ds always hands back this same
		/// list for callers to add to.
		/// </summary>
		private List<CT_DashStop> _ds = new List<CT_DashStop>();
		#endregion // Private Members

		#region Public Properties
		/// <summary>
		/// EG_DashStop
		/// </summary>
		/// <value>
		/// List&lt;CT_DashStop&gt;
		/// </value>
		public List<CT_DashStop> Ds { get { return this._ds; } }

		#endregion // Public Properties

		#region IEG_LineDashProperties Members

		TResult IEG_LineDashProperties.Accept<TArg, TResult>( IEG_LineDashPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_DashStopList( this, argument );
		}

		#endregion //IEG_LineDashProperties Members
	}
}
