/*
 * Exposes a separator's kind, space, tab or EOL, as a read-only value.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal interface ISeparator
	{
		SeparatorType Type { get; }
	}
}
