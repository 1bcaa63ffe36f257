/*
 * Supplies the values a sort compares by turning each item into a string, a double or a long.
 * CPSortConverter is the abstract contract. CPPropertySortConverter reads a named property by
 * reflection, and CPObjectPropertySortConverter first maps the item through a delegate, so the
 * property is read from the returned object. CPStringSortConverter produces strings from a
 * delegate and 0 for both numeric forms, while CPObjectSortConverter sends each of the three forms
 * to its own callback.
 */
namespace Infragistics
{
    public class CPObjectPropertySortConverter : CPPropertySortConverter
    {
        private ObjectForObjectBlock _method;

        public CPObjectPropertySortConverter(string propName, ObjectForObjectBlock method) : base(propName)
        {
            this._method = method;
        }

        /// <summary>
        /// Overrides the base hook, so the string and numeric getters read the property from the
        /// delegate's result instead of the item.
        /// </summary>
        protected override object ResolveObject(object obj)
        {
            return this._method.Invoke(obj);
        }
    }

    public class CPStringSortConverter : CPSortConverter
    {
        private StringForObjectBlock _method;

        public CPStringSortConverter(StringForObjectBlock method)
        {
            this._method = method;
        }

        /// <summary>
        /// Gives every item the same numeric value of 0, so only the string value tells items
        /// apart.
        /// </summary>
        public override double GetNumericDoubleValue(object obj)
        {
            return 0;
        }

        public override long GetNumericLongValue(object obj)
        {
            return 0;
        }

        public override string GetStringValue(object obj)
        {
            return this._method.Invoke(obj);
        }
    }

    public class CPObjectSortConverter : CPSortConverter
    {
        private StringForObjectBlock _stringFromObj;
        private LongForObjectBlock _longForObj;
        private DoubleForObjectBlock _doubleForObj;

        public CPObjectSortConverter(StringForObjectBlock stringFromObj, LongForObjectBlock longForObj,
            DoubleForObjectBlock doubleForObj)
        {
            this._stringFromObj = stringFromObj;
            this._longForObj = longForObj;
            this._doubleForObj = doubleForObj;
        }

        public override string GetStringValue(object obj)
        {
            return this._stringFromObj.Invoke(obj);
        }

        public override double GetNumericDoubleValue(object obj)
        {
            return this._doubleForObj.Invoke(obj);
        }

        public override long GetNumericLongValue(object obj)
        {
            return this._longForObj.Invoke(obj);
        }
    }

    public class CPPropertySortConverter : CPSortConverter
    {
        private string _propName;

        public CPPropertySortConverter(string propName)
        {
            this._propName = propName;
        }

        public override string GetStringValue(object obj)
        {
            // The cast requires the property to hold a string or null; any other type throws
            // InvalidCastException.
            return (string)NativeReflectorUtility.GetPropertyValue(this._propName, this.ResolveObject(obj));
        }

        public override double GetNumericDoubleValue(object obj)
        {
            object val = NativeReflectorUtility.GetPropertyValue(this._propName, this.ResolveObject(obj));
            if (val != null)
            {
                // This is an unboxing cast, so the property must hold a boxed double exactly; a
                // boxed int throws InvalidCastException. A null value gives 0.
                return (double)val;
            }

            return 0;
        }

        public override long GetNumericLongValue(object obj)
        {
            object val = NativeReflectorUtility.GetPropertyValue(this._propName, this.ResolveObject(obj));
            if (val != null)
            {
                // Likewise, the property must hold a boxed long exactly, and a null value gives 0.
                return (long)val;
            }

            return 0;
        }

        /// <summary>
        /// Chooses the object whose property is read; the base version returns the item unchanged.
        /// </summary>
        protected virtual object ResolveObject(object obj)
        {
            return obj;
        }
    }

    public abstract class CPSortConverter
    {
        public abstract string GetStringValue(object obj);
        public abstract double GetNumericDoubleValue(object obj);
        public abstract long GetNumericLongValue(object obj);
    }
}
