/*
 * Enumerates a formatting choice: None, Auto, or one of the lettered values.
 */
namespace Infragistics;

public enum CPMKFormattingType
{
    None,
    Auto,
    T,
    B,
    M,
    K
}
