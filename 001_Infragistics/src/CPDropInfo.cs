/*
 * Carries the data for a drop: the dropped files, an optional list of locked files, a web URL, a
 * title, and an option to skip the permissions check.
 */
namespace Infragistics
{
    public class CPDropInfo
    {
        public CPList Files { get; set; }
        public CPList LockedFiles { get; set; }
        public string WebURL { get; set; }
        public string Title { get; set; }

        public CPDropInfo() { }

        public CPDropInfo(CPList files)
        {
            this.Files = files;
        }

		public CPDropInfo(CPList files, CPList lockedFiles)
		{
			this.Files = files;
            this.LockedFiles = lockedFiles;
		}


		#region Options

		public bool DismissPermissionsCheck { get; set; }

        #endregion Options
    }
}
