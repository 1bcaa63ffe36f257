namespace Infragistics;

/// <summary>
/// Values are explicit and None is 0, so the default value means no key.
/// </summary>
public enum KeyboardKeys
{
    None = 0,
    Delete = 1,
    Backspace = 2
}
