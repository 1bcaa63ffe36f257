/*
 * Lists the entries of a Box folder with GET requests and gathers them across pages. ResolveAction
 * builds the folder path and an optional sort query. ResolveParams sends the field list, marker
 * paging, an optional limit and the current marker. Each ProcessJSONResponse call appends the
 * parsed entries to one shared list and stores the returned marker. Success runs the request again
 * while paging is on, no sort is set and a next marker exists; otherwise it reports the whole
 * list.
 */
namespace Infragistics
{
	public class BoxGetFilesRequest : BoxRequestBase
	{

        #region Initializer

        public BoxGetFilesRequest(TokenState token, bool isPagingEnabled, RequestSuccessBlock success, RequestErrorBlock error) : base("Box_GetFiles", token, success, error)
		{
			this.IsPagingEnabled = isPagingEnabled;
		}
        #endregion

        #region Properties

        public string Path
		{
			get;
			set;
		}

		public int Limit
		{
			get;
			set;
		}

		public string Marker
		{
			get;
			set;
		}

		public bool FoldersOnly
		{
			get;
			set;
		}

		public CloudFileSortBy SortBy
		{
			get;
			set;
		}

		/// <summary>
		/// Created on the first response and grown by each later page, so one instance collects all
		/// pages.
		/// </summary>
		private CPList _files;

		private string OrderByParameter
		{
			get
			{
				if (CloudFileSortBy.NameAsc == this.SortBy)
				{
					return "?sort=name&direction=ASC";
				}
				else if (CloudFileSortBy.NameDesc == this.SortBy)
				{
					return "?sort=name&direction=DESC";
				}
				else if (CloudFileSortBy.DateAsc == this.SortBy)
				{
					return "?sort=date&direction=ASC";
				}
				else if (CloudFileSortBy.DateDesc == this.SortBy)
				{
					return "?sort=date&direction=DESC";
				}

				// Any other SortBy value adds no query string, and only this empty result lets
				// Success keep paging.
				return "";
			}
		}

		private bool IsPagingEnabled
		{
			get;
			set;
		}

        #endregion

        #region Overrides
        public override SessionHTTPMethod ResolveHTTPMethod()
		{
			return SessionHTTPMethod.GET;
		}

		public override string ResolveAction()
		{
			// A null or empty Path lists folder 0, for example
			// "folders/0/items?sort=name&direction=ASC" with NameAsc.
			if (null == this.Path || this.Path.Length == 0)
			{
				return "folders/0/items" + this.OrderByParameter;
			}
			return "folders/" + this.Path + "/items" + this.OrderByParameter;
		}

		public override CPDictionary ResolveParams()
		{
			CPDictionary paramCollection = new CPDictionary();
			paramCollection["fields"] = this.Fields;
			paramCollection["usemarker"] = "true";
			// A zero or negative Limit leaves the parameter out.
			if (this.Limit > 0)
			{
				paramCollection["limit"] = this.Limit;
			}

			if (null != this.Marker)
			{
				paramCollection["marker"] = this.Marker;
			}
			return paramCollection;
		}

		public override object ProcessJSONResponse(CPJSONObject response)
		{
			if (null == _files)
			{
				_files = new CPList();
			}

			CPList entries = response.ResolveListForKey("entries");
			int entriesCount = entries.Count;
			for (int i = 0; i < entriesCount; i++)
			{
				BoxFile file = new BoxFile(CPJSONObject.CreateFromJSONObject(entries[i]), this.TokenState.AdditionalIdentifier);
				// With FoldersOnly set, non-folder entries are dropped; otherwise every entry is
				// kept.
				if ((this.FoldersOnly && file.IsFolder) || !this.FoldersOnly)
				{
                    _files.Add(file);
				}
			}

			// The next Execute sends this marker through ResolveParams, and Success checks the
			// copy in NextToken to decide whether to fetch another page.
			this.Marker = response.ResolveStringForKey("next_marker");
			this.NextToken = this.Marker;
			
			return _files;
		}

		public override void Success(object obj)
		{
			if (this.IsPagingEnabled && CPStringUtility.IsNullOrEmpty(this.OrderByParameter) && !CPStringUtility.IsNullOrEmpty(this.NextToken))
			{
				this.Execute();
			}
			else
			{
				base.Success((object) _files);
			}
		}

        #endregion
    }
}
