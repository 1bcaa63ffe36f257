/*
 * Holds five viewer display flags and writes them as a dictionary in its own indirect object with
 * generation 0. The properties only store values; Write emits all five entries every time, false
 * ones included, in a fixed order, so the same flags always produce the same bytes.
 */
namespace Infragistics.Documents.Reports.PDF
{
    using Infragistics.Documents.Reports.PDF.Atoms;

    internal class ViewerPreferences : Object, IViewerPreferences
	{
		/// <summary>
		/// All five flags start false, so an untouched object writes five false entries.
		/// </summary>
		private bool _hideToolbar;
		private bool _hideMenubar;
		private bool _hideWindowUI;
		private bool _fitWindow;
		private bool _centerWindow;

        /// <summary>
        /// The property setters have no side effects, so changes after Write only appear if Write
        /// is called again.
        /// </summary>
        public bool CenterWindow
        {
            get
            {
                return _centerWindow;
            }

            set
            {
                _centerWindow = value;
            }
        }

		public bool FitWindow
		{
            get
            {
                return _fitWindow;
            }

            set
            {
                _fitWindow = value;
            }
		}

		public bool HideMenubar
		{
            get
            {
                return _hideMenubar;
            }

            set
            {
                _hideMenubar = value;
            }
		}

		public bool HideToolbar
		{
            get
            {
                return _hideToolbar;
            }

            set
            {
                _hideToolbar = value;
            }
		}

		public bool HideWindowUI
		{
            get
            {
                return _hideWindowUI;
            }

            set
            {
                _hideWindowUI = value;
            }
		}

        public override void Write(Writer writer)
        {
            // The object header comes from _id, which Write does not assign, followed by
            // generation 0 and obj.
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)'\n');

            Dictionary dictionary = new Dictionary();
            dictionary.WrapBound = 1;

            // Each flag is wrapped in a new Boolean atom when written, so the dictionary always
            // holds current values, never ones cached from an earlier write.
            dictionary.Add(new Name("HideToolbar"),  new Boolean(_hideToolbar));
            dictionary.Add(new Name("HideMenubar"),  new Boolean(_hideMenubar));
            dictionary.Add(new Name("HideWindowUI"), new Boolean(_hideWindowUI));
            dictionary.Add(new Name("FitWindow"),    new Boolean(_fitWindow));
            dictionary.Add(new Name("CenterWindow"), new Boolean(_centerWindow));
            dictionary.Write(writer);

            writer.Write((byte)'\n');
            writer.Write("endobj");
            writer.Write((byte)'\n');
        }
	}
}
