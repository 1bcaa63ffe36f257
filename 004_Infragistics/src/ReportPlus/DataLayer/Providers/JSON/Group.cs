/*
 * Describes a set of rows found under one path shape. The path is deep-cloned three times, so
 * containerTypes keeps the first row's path while commonPath and commonPathWithAnys can be updated
 * by callers as rows join. rowCount ranks groups and _columns holds their columns.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	/// <summary>
	/// A type that represents a group of data in the context of a <see cref="JsonDataDescriptorProvider"/>.
	/// </summary>
	public class Group
	{
		#region Fields

		public CPList _columns = new CPList();
		private int _groupId;
		public int depth;
		public JsonPathList containerTypes;
		public int rowCount;
		public JsonPathList commonPath;
		public JsonPathList commonPathWithAnys;
		#endregion //Fields

		#region Constructor
		public Group(int groupId, JsonPathList theCommonPath)
		{
			_groupId = groupId;
            this.rowCount = 0;
			this.commonPath = theCommonPath.DeepClone();
			this.containerTypes = theCommonPath.DeepClone();
			this.commonPathWithAnys = theCommonPath.DeepClone();
            this.depth = this.containerTypes.Count;
		}
        #endregion //Constructor

		#region Methods
        public bool BiggerThan(Group other)
		{
			return this.rowCount > other.rowCount;
		}

        /// <summary>
        /// Compares only the first containerTypes.Count entries of other, so a longer path with a
        /// matching prefix also counts as the same.
        /// </summary>
        public bool SameContainers(JsonPathList other)
        {
            for(int i = 0; i < this.containerTypes.Count; i++)
            {
                if (!this.containerTypes.Get(i).SameContainer(other.Get(i)))
                    return false;
            }

            return true;
        }

		public bool AncestorOf(Group other)
        {
            return this.containerTypes.AncestorOf(other.containerTypes);
        }

		/// <summary>
		/// Builds keys from pDepth on, e.g. keys a and b give "/a/b/"; a keyless entry makes the
		/// whole result null.
		/// </summary>
		public string PropertiesPathFrom(int pDepth)
		{
			string result = "/";
			for (int i = pDepth; i < this.containerTypes.Count; i++)
			{
				JsonPathListEntry t = this.containerTypes.Get(i);
                // An entry without a key (such as an array entry) has no property path.
                if (t.key == null)
                    return null;

				result += t.key + "/";
			}
			return result;
		}

		public bool DescendantOf(Group group)
		{
			return group.AncestorOf(this);
		}

        #endregion //Methods
    }
}
