/*
 * Describes one catalog item as plain settable properties, and converts the item's type name from
 * text into an SSRSItemTypes value.
 */
using System;

namespace Infragistics
{
	/**************************************************************/
	public class SSRSCatalogItem
	{
		/**************************************************************/
		public string ItemId { get; set; }

		/**************************************************************/
		public string Name { get; set; }

		/**************************************************************/
		public string Path { get; set; }

		/**************************************************************/
		public string VirtualPath { get; set; }

		/**************************************************************/
		public SSRSItemTypes ItemType { get; set; }

		/**************************************************************/
		public int Size { get; set; }

		/**************************************************************/
		public string Description { get; set; }

		/**************************************************************/
		public bool Hidden { get; set; }

		/**************************************************************/
		public DateTime CreationDate { get; set; }

		/**************************************************************/
		public DateTime ModifiedDate { get; set; }

		/**************************************************************/
		public string CreatedBy { get; set; }

		/**************************************************************/
		public string ModifiedBy { get; set; }

		/**************************************************************/
		public static SSRSItemTypes ParseItemType( string typeName )
		{
			// Each comparison uses string.Equals and is exact and case-sensitive. A null typeName
			// throws NullReferenceException at this first comparison, so callers must pass a
			// non-null name.
			if ( typeName.Equals( "Component" ) )
			{
				return SSRSItemTypes.SSRSItemTypeComponent;
			}
			else if ( typeName.Equals( "DataSource" ) )
			{
				return SSRSItemTypes.SSRSItemTypeDataSource;
			}
			else if ( typeName.Equals( "Folder" ) )
			{
				return SSRSItemTypes.SSRSItemTypeFolder;
			}
			else if ( typeName.Equals( "Model" ) )
			{
				return SSRSItemTypes.SSRSItemTypeModel;
			}
			else if ( typeName.Equals( "LinkedReport" ) )
			{
				return SSRSItemTypes.SSRSItemTypeLinkedReport;
			}
			else if ( typeName.Equals( "Report" ) )
			{
				return SSRSItemTypes.SSRSItemTypeReport;
			}
			else if ( typeName.Equals( "Resource" ) )
			{
				return SSRSItemTypes.SSRSItemTypeResource;
			}
			else if ( typeName.Equals( "Dataset" ) || typeName.Equals("DataSet"))
			{
				// Two spellings, "Dataset" and "DataSet", map to the dataset type. Any other
				// casing, such as "dataset", matches nothing and falls through to Unknown.
				return SSRSItemTypes.SSRSItemTypeDataset;
			}
			else if ( typeName.Equals( "Site" ) )
			{
				return SSRSItemTypes.SSRSItemTypeSite;
			}
			else if ( typeName.Equals( "Unknown" ) )
			{
				// The explicit "Unknown" case returns the same value as the fallthrough below.
				return SSRSItemTypes.SSRSItemTypeUnknown;
			}

			// Every unlisted name ends here, so "folder" in lowercase, an empty string or a new
			// type name all give SSRSItemTypeUnknown. A caller can't tell an unrecognized name
			// from a real "Unknown" item by the result alone.
			return SSRSItemTypes.SSRSItemTypeUnknown;
		}
	}
}
