/*
 * Read-only wrapper over a SharePoint field (column) JSON record. It exposes the field's names,
 * kind and type, and derives a display format label for date-time fields.
 */
using System;
namespace Infragistics
{
	public class SharePointField : BackingStoreObjectBase
	{
		public SharePointField(CPJSONObject json) : base(json)
		{
		}

		public string EntityPropertyName
		{
			get
			{
				return ResolveStringForKey("EntityPropertyName");
			}
		}

		public int FieldTypeKind
		{
			get
			{
				return ResolveIntegerForKey("FieldTypeKind");
			}
		}

		public string Format
		{
			get
			{
				// Only DateTime fields get a format. A DisplayFormat of 0 gives "DateOnly", and
				// any other value gives "DateTime". Fields of any other type return null.
				if (TypeAsString == "DateTime")
				{
					int displayFormat = ResolveIntegerForKey("DisplayFormat");
					if (displayFormat != 0)
					{
						return "DateTime";
					}
					return "DateOnly";
				}
				return null;
			}
		}

		public string TypeAsString
		{
			get
			{
				return ResolveStringForKey("TypeAsString");
			}
		}

		public string StaticName
		{
			get
			{
				return ResolveStringForKey("StaticName");
			}
		}

		public string Title
		{
			get
			{
				return ResolveStringForKey("Title");
			}
		}
	}
}
