/*
 * Reflection helpers that list an object's public property names and read one property by name,
 * returning null when no such property exists.
 */
using System.Reflection;

namespace Infragistics;

public class NativeReflectorUtility
{

    public static CPList GetPublicPropertyNames(object obj)
    {
        CPList propertyList = new CPList();
        if (obj != null)
        {
            // GetProperties without binding flags returns public instance and static properties; a
            // null obj skips this and yields an empty list.
            PropertyInfo[] info = obj.GetType().GetProperties();
            foreach (PropertyInfo property in info)
            {
                propertyList.Add(property.Name);
            }
        }
        return propertyList;
    }

    public static string FixPropertyName(string propertyName)
    {
        return propertyName;
    }

    public static object GetPropertyValue(string propName, object obj)
    {
        // A null name returns obj itself; for any other name obj must not be null, because GetType
        // is called on it.
        if(propName == null)
        {
            return obj;
        }

        Type type = obj.GetType();
        // Matching by name is case-sensitive, so "name" does not find a property called Name and
        // the method returns null.
        PropertyInfo property = type.GetProperty(propName);

        if (property != null)
        {
            return property.GetValue(obj);
        }
        return null;
    }

    public static bool IsRunningAsUwp()
    {
        return false;
    }
}
