namespace Infragistics.Documents.Reports.Report.Targets
{
	/// <summary>
	/// Configures destinations of report to be available to target links.
	/// </summary>
	internal class ReportTarget
	{
		#region Private

		string _name;
		string _caption;
		Projection.Destination _destination;

		#endregion

		#region Public

		/// <summary>
		/// Creates ReportTarget with specified name and caption.
		/// </summary>
		/// <param name="name">Name of target.</param>
		/// <param name="caption">Caption of target.</param>
		public ReportTarget( string name, string caption )
		{
			_name = name;
			_caption = caption;
			// Each target owns its own destination object, created here and never replaced.
			_destination = new Projection.Destination();
		}

		#endregion

		#region Internal
		/// <summary>
		/// Gets target caption.
		/// </summary>
		public string Caption
		{
			get
			{
				return _caption;
			}
		}

		/// <summary>
		/// Gets destination configuration of target.
		/// </summary>
		public Projection.Destination Destination
		{
			get
			{
				return _destination;
			}
		}

		/// <summary>
		/// Gets name.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}
		#endregion

	}
}
