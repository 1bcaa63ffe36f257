/*
 * A geometry guide's name and formula, plus a helper that reads both from the element the reader
 * currently sits on.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_GeomGuide
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GeomGuide
	{
		#region Public Properties

		/// <summary>
		/// val
		/// </summary>
		/// <value>
		/// ST_GeomGuideValue
		/// </value>
		public string Fmla { get; set; }

		/// <summary>
		/// name
		/// </summary>
		/// <value>
		/// ST_GeomGuideName
		/// </value>
		public string Name { get; set; }

		#endregion //Public Properties

		#region Non API

		/// <summary>
		/// Scans every attribute of the current element and matches it by its strict qualified
		/// name. Unmatched attributes are ignored. A missing attribute leaves its out value null,
		/// and if an attribute repeats, the last one wins.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out string name, out string fmla )
		{
			name = null;
			fmla = null;

			foreach ( AttributeValue curAttribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				string attrName = curAttribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );

				switch ( attrName )
				{
					case "name":
						name = curAttribute.Value;
						break;

					case "fmla":
						fmla = curAttribute.Value;
						break;
				}
			}
		}
		#endregion //Non API
	}
}
