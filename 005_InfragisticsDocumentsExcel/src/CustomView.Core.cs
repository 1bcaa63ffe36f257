namespace Infragistics.Documents.Excel
{
	public class CustomView
	{

	}
}
