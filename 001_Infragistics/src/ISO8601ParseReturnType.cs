/*
 * Selects whether an ISO 8601 parse yields the date or its format.
 */
namespace Infragistics;

public enum ISO8601ParseReturnType
{
    DATE,
    FORMAT
}
