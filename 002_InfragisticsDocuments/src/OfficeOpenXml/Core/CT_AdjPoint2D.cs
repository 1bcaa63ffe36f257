using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_AdjPoint2D
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_AdjPoint2D
	{
		#region Public Methods

		/// <summary>
		/// Writes an element with the given name that has x and y attributes.
		/// </summary>
		public void Save( XmlPartManagerBase partManager, string elementName )
		{
			WriteAttributes( partManager, elementName, this );
		}

		#endregion //Public Methods

		#region Public Properties

		/// <summary>
		/// X Location
		/// </summary>
		/// <value>
		/// A structure that defines the x position of a specific adjust point that is used to interpret the actual position based on the shapes adjust value formula properties.
		/// </value>
		public ST_AdjCoordinate X { get; set; }

		/// <summary>
		/// Y Location
		/// </summary>
		/// <value>
		/// A structure that defines the y position of a specific adjust point that is used to interpret the actual position based on the shapes adjust value formula properties.
		/// </value>
		public ST_AdjCoordinate Y { get; set; }

		#endregion // Public Properties

		#region Private/Internal Methods

		/// <summary>
		/// Both attributes are always written, even when X or Y holds its default value.
		/// </summary>
		private static void WriteAttributes( XmlPartManagerBase partManager, string elementName, CT_AdjPoint2D instance )
		{
			XmlWriteManager writeManager = partManager.XmlWriteManager;
			writeManager.WriteStartElement( elementName );

			string value = null;
			string attrName = null;

			attrName = "x";
			value = ST_AdjCoordinate.ToString( instance.X );
			partManager.XmlWriteManager.WriteAttribute( attrName, value );

			attrName = "y";
			value = ST_AdjCoordinate.ToString( instance.Y );
			partManager.XmlWriteManager.WriteAttribute( attrName, value );

			writeManager.WriteEndElement();
		}

		#endregion //Private/Internal Methods
	}
}
