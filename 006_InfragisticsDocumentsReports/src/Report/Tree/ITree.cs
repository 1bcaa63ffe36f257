/*
 * Describes a tree whose single Root node holds the hierarchy, along with box properties, pattern
 * application and a Measure that returns a Graphics Size.
 */
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Tree
{
	public interface ITree
	{

		/// <summary>
		/// Read-only, so every node is reached from this one entry point through INode.AddNode.
		/// </summary>
		INode Root { get; }
		Width Width { get; set; }
		Height Height { get; set; }
		Borders Borders { get; set; }
		Margins Margins { get; set; }
		Paddings Paddings { get; set; }
		Background Background { get; set; }
		bool KeepSolid { get; set; }

		void ApplyPattern(TreePattern pattern);

		Size Measure();

		object Parent { get; }

	}
}
