/*
 * Carries one index entry: a path that EntryComparer sorts by, a caption, a nesting level and a
 * target collection created empty at construction. Path, caption and level cannot change
 * afterwards, but callers can fill the target collection.
 */
namespace Infragistics.Documents.Reports.Report.Index
{
	using System;

	using ReportTargetCollection = Targets.ReportTargetCollection;

	internal class Entry
	{
		#region Data members

		string _path;
		string _caption;
		int _level;
		ReportTargetCollection _targets;

		#endregion

		#region Constructor

		public Entry(string path, string caption, int level)
		{
			_path = path;
			_caption = caption;
			_level = level;
			_targets = new ReportTargetCollection();
		}

		#endregion

		#region Properties

		public string Caption
		{
			get
			{
				return _caption;
			}
		}

		public int Level
		{
			get
			{
				return _level;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
		}

		public ReportTargetCollection Targets
		{
			get
			{
				return _targets;
			}
		}

		#endregion
	}
}
