/*
 * Declares read-only caption text for common dialog buttons; a subclass supplies each string and
 * is registered through CPStringUtility.RegisterStringProvider.
 */
namespace Infragistics
{
	public abstract class CPStringResourceProvider	
	{
		public abstract string Cancel {get;}
		public abstract string Ok {get;}
		public abstract string Yes {get;}
		public abstract string No {get;}
		public abstract string Close {get;}
		public abstract string Save {get;}
		public abstract string Apply {get;}
        public abstract string Update { get; }
    }
}
