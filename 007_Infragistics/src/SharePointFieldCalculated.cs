/*
 * Extends the field wrapper with the extra values a calculated column carries: its formula and its
 * output and date formats, each read straight from the JSON.
 */
namespace Infragistics
{
	public class SharePointFieldCalculated : SharePointField
	{
		public SharePointFieldCalculated(CPJSONObject json) : base(json)
		{
		}

		public int DateFormat
		{
			get
			{
				return ResolveIntegerForKey("DateFormat");
			}
		}

		public string Formula
		{
			get
			{
				return ResolveStringForKey("Formula");
			}
		}

		public int OutputType
		{
			get
			{
				return ResolveIntegerForKey("OutputType");
			}
		}
	}
}
