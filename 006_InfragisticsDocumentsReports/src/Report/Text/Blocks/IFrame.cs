/*
 * Exposes a frame's kind as a read-only FrameType value.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text.Blocks
{
	internal interface IFrame
	{
		FrameType Type { get; }
	}
}
