/*
 * Describes one tree node: its caption, indent, interval, lines and keep-solid flag, with AddNode
 * returning a further INode.
 */
namespace Infragistics.Documents.Reports.Report.Tree
{
	public interface INode
	{

		ICaption Caption { get; }
		float Indent { get; set;
        }
		float Interval { get; set;
        }
		Lines Lines { get; set;
        }
		bool KeepSolid { get; set;
        }

		INode AddNode();

		object Parent { get; }
	}
}
