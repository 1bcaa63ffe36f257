namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Holds how a metafile is saved with a report: embedded as a resource, or by its Location.
	/// Every setter throws once the object is sealed.
	/// </summary>
	public class MetafilePreferences : SealableBase
	{
		private string _location;
		private bool _embed;

		public bool Embed
		{
			get { return _embed; }
			set
			{
				SealableBase.VerifyNotSealed(this);
				_embed = value;
			}
		}

		public string Location
		{
			get { return _location; }
			set
			{
				SealableBase.VerifyNotSealed(this);
				_location = value;
			}
		}
	}
}
