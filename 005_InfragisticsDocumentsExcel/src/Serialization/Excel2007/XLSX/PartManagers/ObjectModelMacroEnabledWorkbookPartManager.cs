/*
 * Marks the workbook part of a macro-enabled workbook by its content type; only ContentType is
 * overridden, so loading and saving come from ObjectModelWorkbookPartManagerBase.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelMacroEnabledWorkbookPartManager : ObjectModelWorkbookPartManagerBase
	{

		#region Constructor (Private)

		private ObjectModelMacroEnabledWorkbookPartManager()
		{
		}

		#endregion Constructor (Private)

        public override string ContentType
        {
            get { return "application/vnd.ms-excel.sheet.macroEnabled.main+xml"; }
        }

		#region Methods

		#endregion Methods

		#region Properties

		#endregion Properties

		#region Fields

		/// <summary>
		/// The constructor is private, so this is the only instance.
		/// </summary>
		public static readonly ObjectModelMacroEnabledWorkbookPartManager Instance = new ObjectModelMacroEnabledWorkbookPartManager();

		#endregion Fields
	}
}
