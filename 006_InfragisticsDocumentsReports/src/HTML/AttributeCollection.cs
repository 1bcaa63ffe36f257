/*
 * Keeps a list of attributes plus a case-insensitive name lookup that GetItem builds the first
 * time it is called. Adding to or removing from the list later does not touch the lookup, so
 * UpdateItems must be called again to refresh it.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.HTML
{
	public class AttributeCollection : List<Attribute>
	{
		private Dictionary<string, Attribute> _hash;

		public Attribute GetItem(string name)
		{
			if (name == null)
			{
				throw new System.ArgumentNullException("name");
			}
			name = name.ToLower();
			if (_hash == null)
			{
				UpdateItems();
			}
			if (_hash.ContainsKey(name))
			{
				return _hash[name];
			}
			return null;
		}

		public void UpdateItems()
		{
			_hash = new Dictionary<string, Attribute>(25);
			foreach (Attribute attribute in this)
			{
				string key = attribute.Name.ToLower();
				if (!_hash.ContainsKey(key))
				{
					_hash.Add(key, attribute);
					continue;
				}
				// When two names differ only in case, the later attribute replaces the earlier
				// one, so GetItem returns the last match.
				_hash[key] = attribute;
			}
		}
	}
}
