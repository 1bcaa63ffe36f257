/*
 * Character properties adding Fill and Ln to the base run formatting, with shallow cloning through
 * IShallowCloneable.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextCharacterProperties : CT_TextCharacterPropertiesBase, Infragistics.Documents.Core.IShallowCloneable
	{
		#region Shallow Cloning

		/// <summary>
		/// MemberwiseClone copies references, so the clone shares Fill, Ln and the base CT_TextFont
		/// objects with the original; changing one of those objects affects both.
		/// </summary>
		public CT_TextCharacterProperties CloneShallow()
		{
			return (CT_TextCharacterProperties)this.MemberwiseClone();
		}

        /// <summary>
        /// Forwards to the typed CloneShallow.
        /// </summary>
        Infragistics.Documents.Core.IShallowCloneable Infragistics.Documents.Core.IShallowCloneable.CloneShallow()
        {
            return this.CloneShallow();
        }
        #endregion //Shallow Cloning

		#region Public Properties

		public IEG_FillProperties Fill { get; set; }

		public CT_LineProperties Ln { get; set; }

		#endregion //Public Properties
	}
}
