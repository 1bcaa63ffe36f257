/*
 * Wraps a Guid so it is written as braced, upper-case text, with implicit conversions to and from
 * Guid.
 */
using System;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  /// <summary>
  /// Specifies a standard Guid value, such as 9A8F98AB-1B10-4801-8DC2-64FBA6CA41BB
  /// </summary>
  // ST_Guid
  internal struct ST_Guid
  {
    #region Constructors

    public ST_Guid(Guid value)
    {
      _value = value;
    }

    #endregion  // Constructors

    #region Fields

    private readonly Guid _value;

    #endregion  // Fields

    #region Methods

    /// <summary>
    /// The Guid constructor throws on null or malformed text; the result converts implicitly to
    /// ST_Guid.
    /// </summary>
    public static ST_Guid Parse(string value)
    {
      return new Guid(value);
    }

    public override string ToString()
    {
      // Format B adds braces and invariant upper-casing follows, giving
      // {9A8F98AB-1B10-4801-8DC2-64FBA6CA41BB} for the documented example.
      return _value.ToString("B").ToUpper(CultureInfo.InvariantCulture);
    }

    #endregion  // Methods

    #region Operators

    public static implicit operator ST_Guid(Guid value)
    {
      return new ST_Guid(value);
    }

    public static implicit operator Guid(ST_Guid value)
    {
      return value._value;
    }

    #endregion  // Operators
  }
}
