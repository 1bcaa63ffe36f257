using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	public class PrintOptions : PrintOptionsBase
	{
	}
}
