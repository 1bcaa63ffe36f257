namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

/// <summary>
/// Represents the CT_BarDir element. 
/// </summary>
internal class CT_BarDir
{
    #region Constants
    /// <summary>
    /// This is the schema default for the bar direction element.
    /// </summary>
    internal const ST_BarDir DefaultVal = ST_BarDir.col;
    #endregion // Constants

    #region Private Members
    private ST_BarDir valField;
    #endregion Private Members

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the CT_BarDir class.
    /// </summary>
    public CT_BarDir()
    {
    }
    #endregion Constructor

    #region Public Properties
    #region Val
    public ST_BarDir Val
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
    internal static void Read(XmlPartManagerBase partManager, out ST_BarDir val)
    {
        // This is the value the out parameter keeps when no val attribute is present.
        val = CT_BarDir.DefaultVal;

        foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
        {
            string strictQualifiedName;

            strictQualifiedName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);

            switch (strictQualifiedName)
            {
                case XmlNamespaceDefinitionBase.Val:
                    // A value that cannot be parsed falls back to the schema default, the same as a missing
                    // attribute.
                    val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, CT_BarDir.DefaultVal);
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
    internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BarDir val)
    {
        // @val, ST_BarDir
        partManager.XmlWriteManager.WriteStartElement(elementName, XmlNamespaceDefinitionChart.PREFIX);
        string attributeStr = null;
        string attributeNameStr = null;

        attributeNameStr = XmlNamespaceDefinitionBase.Val;

        // The enum value is written as its attribute string form.
        attributeStr = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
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
