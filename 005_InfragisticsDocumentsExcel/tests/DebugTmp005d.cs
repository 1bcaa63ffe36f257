using System;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Xunit;
namespace Infragistics.Documents.Excel.Tests
{
	public class DebugTmp005d
	{
		[Fact]
		public void Dbg()
		{
			Workbook workbook;
			using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "data", "values.xls")))
				workbook = Workbook.Load(stream);
			string s = string.Join(" | ", workbook.NamedReferences.Select(n => n.Name + "@" + n.Scope));
			var f = typeof(Workbook).GetField("_namedReferences", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			object all = f.GetValue(workbook);
			int cnt = ((System.Collections.IEnumerable)all).Cast<object>().Count();
			Assert.Fail(s + " ; internal count " + cnt + " ; tab " + workbook.Worksheets[0].DisplayOptions.TabColorInfo + " / " + workbook.Worksheets[0].DisplayOptions.TabColorInfo?.GetResolvedColor(workbook));
		}
	}
}
