/*
 * Marks the workbook part of a macro-enabled template by its content type; only ContentType is
 * overridden, so all reading and writing comes from ObjectModelWorkbookPartManagerBase.
 */
using Infragistics.Documents.Core;


namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelMacroEnabledTemplatePartManager : ObjectModelWorkbookPartManagerBase
	{
		#region Constructor (Private)

		private ObjectModelMacroEnabledTemplatePartManager()
		{
		}

		#endregion Constructor (Private)

        public override string ContentType
        {
            get
            {
                return "application/vnd.ms-excel.template.macroEnabled.main+xml";
            }
        }

		#region Methods
		#endregion // Methods

		#region Properties
		#endregion // Properties

		#region Fields

		/// <summary>
		/// The constructor is private, so this is the only instance.
		/// </summary>
		public static readonly ObjectModelMacroEnabledTemplatePartManager Instance = new ObjectModelMacroEnabledTemplatePartManager();

		#endregion Fields
	}
}
