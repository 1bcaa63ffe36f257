/*
 * Plain mutable holder for four strings describing content: owner, content type, location and
 * location path. There is no validation and no default, so each value stays null until it is set.
 */
namespace Infragistics
{
	public class ContentProperties
    {
        #region Fields

        /// <summary>
        /// Backing fields for the matching properties; nothing in this class ties one value to
        /// another.
        /// </summary>
        private string _owner;
        private string _contentType;
		private string _contentLocation;
        private string _locationPath;

		#endregion

        #region Methods

        public ContentProperties()
        {
        }

		#endregion

		#region Properties

        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public string ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        public string ContentLocation
        {
            get { return _contentLocation; }
            set { _contentLocation = value; }
        }

        public string LocationPath
        {
            get { return _locationPath; }
            set { _locationPath = value; }
        }
        #endregion
    }
}
