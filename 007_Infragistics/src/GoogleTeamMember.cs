/*
 * Google team member whose Identifier is "resourceName" and whose Email and Name are pulled from
 * the first entries of provider lists and cached on the instance.
 */
namespace Infragistics
{
	public class GoogleTeamMember : CloudTeamMember
	{
        #region Fields

        /// <summary>
        /// Caches for Email and Name; a null cache means the lookup runs again on the next read.
        /// </summary>
        private string _email;
		private string _name;
		#endregion

		#region Methods

		public GoogleTeamMember() 
		{
		}

		public GoogleTeamMember(CPJSONObject json) : base(json)
		{
		}

		#endregion

		#region Properties
		
		public override string Email
		{
			get
			{
				if (_email == null)
				{
					// Only the first entry's "value" is used; an empty or absent list leaves the
					// cache null.
					CPList emails = ResolveListForKey("emailAddresses");
					if (emails != null && emails.Count > 0)
					{
						CPJSONObject email = CPJSONObject.CreateFromJSONObject(emails[0]);
						_email = email.ResolveStringForKey("value");
					}
				}
				return _email;
			}
		}

		public override string Identifier
		{
			get { return ResolveStringForKey("resourceName"); }
		}

		/// <summary>
		/// Takes "displayName" from the first entry of "names" and caches it.
		/// </summary>
		public override string Name
		{
			get
			{
				if (_name == null)
				{
					CPList names = ResolveListForKey("names");
					if (names != null && names.Count > 0)
					{
						CPJSONObject name = CPJSONObject.CreateFromJSONObject(names[0]);
						_name = name.ResolveStringForKey("displayName");
					}
				}

				return _name;
			}
		}
		#endregion
	}
}
