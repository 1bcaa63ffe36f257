namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Represents the CT_GapAmount element. 
/// </summary>
internal class CT_GapAmount
{
    #region Constants
    /// <summary>
    /// This is the schema default gap for the val attribute when it is absent from the file.
    /// </summary>
    internal const ushort DefaultVal = 150;
    #endregion // Constants

    #region Private Members
    private ushort valField;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the CT_GapAmount class.
    /// </summary>
    public CT_GapAmount()
    {
    }
    #endregion Constructor

    #region Public Properties
    #region Val
    public ushort Val
    {
        get
        {
            return this.valField;
        }
        set
        {
            this.valField = value;
        }
    }
    #endregion Val
    #endregion Public Properties

    #region Internal Methods
    #region Read
    /// <summary>
    /// Read Attributes
    /// </summary>
    /// <param name="partManager">The part manager.</param>
    /// <param name="val">The 'val' attribute out value.</param>
    internal static void Read(XmlPartManagerBase partManager, out ushort val)
    {
        // When no val attribute is present, the out value stays at the schema default.
        val = DefaultVal;

        foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
        {
            string strictQualifiedName;

            strictQualifiedName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

            switch (strictQualifiedName)
            {
                case XmlNamespaceDefinitionBase.Val:
                    // Parsing uses the invariant culture to match the file format. A value that is
                    // not a number, or is outside 0 to 65535, makes ushort.Parse throw.
                    val = ushort.Parse(
                        attribute.Value,
                        System.Globalization.CultureInfo.InvariantCulture);
                    break;

                default:
                    break;
            }
        }
    }
    #endregion Read

    #region Write
    /// <summary>
    /// Writes the Attributes
    /// </summary>
    /// <param name="partManager">The part manager.</param>
    /// <param name="elementName">The name of the current XML element.</param>
    /// <param name="val">The 'val' attribute value.</param>
    internal static void Write(XmlPartManagerBase partManager, string elementName, ushort val)
    {
        // @val, ushort
        partManager.XmlWriteManager.WriteStartElement(elementName, XmlNamespaceDefinitionChart.PREFIX);
        string attributeStr = null;
        string attributeNameStr = null;

        attributeNameStr = XmlNamespaceDefinitionBase.Val;

        // The invariant culture keeps the digits free of locale formatting. For example, 150 is
        // written as "150".
        attributeStr = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
        partManager.XmlWriteManager.WriteAttribute(attributeNameStr, attributeStr);
    }
    #endregion Write
    #endregion Internal Methods

    #region Base Class Overrides
    #region ToString
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="Object"/>.
    /// </returns>
    public override string ToString()
    {
        Type type = this.GetType();

        if (type != null)
        {
            return type.Name;
        }
        else
        {
            return base.ToString();
        }
    }
    #endregion ToString
    #endregion Base Class Overrides
}
