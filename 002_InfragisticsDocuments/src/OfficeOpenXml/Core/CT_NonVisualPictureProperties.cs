/*
 * Holds a picture's CT_PictureLocking settings in PicLocks and the PreferRelativeResize flag.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_NonVisualPictureProperties
	{
		#region Constructors

		public CT_NonVisualPictureProperties()
		{
			// Starts true rather than the bool default of false, so the flag stays set unless a
			// caller clears it.
			this.PreferRelativeResize = true;
		}

		#endregion //Constructors

		#region Properties

		public CT_PictureLocking PicLocks { get; set; }

		public bool PreferRelativeResize { get; set; }

		#endregion //Properties
	}
}
