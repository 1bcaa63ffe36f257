namespace Infragistics
{
    /// <summary>
    /// Marks a type that is kept as written when the code is carried to other platforms.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DontTranslateAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a field whose reference is meant not to keep its target alive.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class WeakAttribute : Attribute
    {
    }
}
