/*
 * Enums that pick how positive and negative numbers are signed and which kind of number is shown.
 */
namespace Infragistics;

public enum FormatSettingsPositiveNumberMode
{
    NoSign,
    Plus
}

public enum FormatSettingsNegativeNumberMode
{
    Minus,
    Parens
}

public enum FormatSettingsNumberType
{
    Number,
    Percent,
    Currency,
    Seconds
}
