/*
 * Holds static helpers: one reads a weak reference's target without throwing, and the rest reorder
 * a string's characters for right-to-left text. GetUnicodeSafeCharArray walks the string, asks
 * GetBidiCategoryDirection for each character's direction, and reverses right-to-left runs as it
 * builds the result. GetBidiCategoryDirection calls the non-public GetBidiCategory of
 * CharUnicodeInfo through reflection; the GetBidiCategoryMethodInfo getter finds and caches that
 * method and decides whether categories are read against a strong pair or a fallback table. Static
 * flags remember a missing method, a failed invoke or a security error, so later calls skip the
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Utils
{
    internal static class Utilities
    {
        #region Member Variables

        /// <summary>
        /// Set once a SecurityException is caught; from then on every call returns the text
        /// unchanged as a char array.
        /// </summary>
        private static bool failedToGetreflectionPermissions;

        #endregion Member Variables

        #region Methods

        internal static object GetWeakReferenceTarget(WeakReference weakRef)
        {
            try
            {
                if (weakRef == null || weakRef.IsAlive == false)
                    return null;

                // we should call the weakRef only if it is alive otherwise we will get an exception
                // If this fails the next line throws a System.InvalidOperationException
                return weakRef.Target;
            }
            catch (InvalidOperationException)
            {
                //it could be that the "object" is disposed of in another thread but we didnt now it
                return null;
            }
        }

        #region Bidi Text Methods

        [SecuritySafeCritical]
        internal static char[] GetUnicodeSafeCharArray(string text)
        {
            if (failedToGetreflectionPermissions)
                return text.ToCharArray();

            List<char> letters;

            try
            {

                // flow is the direction of the current run and index is where that run began in
                // letters; characters whose direction is None keep the current flow.
                BidiDirection flow = BidiDirection.LeftToRight;
                var index = 0;

                // Create a list with the capacity of the text.
                letters = new List<char>(text.Length);

                char[] chArray = text.ToCharArray();

                for (int i = 0; i < chArray.Length; i++)
                {
                    char ch = chArray[i];

                    var charDirection = GetBidiCategoryDirection(text, i);

                    if (charDirection != BidiDirection.None && charDirection != flow)
                    {
                        flow = charDirection;
                        // letters holds exactly i characters at this point, so i is where the new
                        // run starts.
                        index = i;
                    }

                    switch (flow)
                    {
                        case BidiDirection.LeftToRight:
                            letters.Add(ch);
                            break;

                        case BidiDirection.RightToLeft:
                            // Inserting each right-to-left character at the run's start reverses
                            // the run: for a, b, R1, R2, R3, c the index becomes 2 and letters
                            // grows a b R1, then a b R2 R1, then a b R3 R2 R1; at c the flow turns
                            // back with index 5 and c is appended.
                            letters.Insert(index, ch);
                            break;
                    }
                }

            }
            catch (SecurityException)
            {
                // Covers a SecurityException from the reflection lookup or invoke; the flag makes
                // later calls skip the reordering.
                failedToGetreflectionPermissions = true;
                return text.ToCharArray();
            }


            return letters.ToArray();

        }

        private static BidiDirection GetBidiCategoryDirection(string text, int charIndex)
        {
            object[] parameters = { text, charIndex };
            var category = 0;

            if (canInvokeGetBidiCategoryMethod)
            {
                try
                {
                    // Reading this property fetches and caches the MethodInfo and may set
                    // _strongBidiValues, which the check below depends on.
                    if (GetBidiCategoryMethodInfo != null)
                    {
                        var result = GetBidiCategoryMethodInfo.Invoke(TypeCharUnicodeInfo, getBidiCategoryBindingFlags, null, parameters, System.Globalization.CultureInfo.InvariantCulture);
                        category = (int)result;
                    }
                    else
                    {
                        canInvokeGetBidiCategoryMethod = false;
                        DebugProxy.Fail("Failed to get GetBidiCategoryMethodInfo");
                    }
                }
                catch (MemberAccessException)
                {
                    canInvokeGetBidiCategoryMethod = false;
                    DebugProxy.Fail("Failed to invoke GetBidiCategoryMethod");
                }
            }

            // Verify strong direction types.
            if (_strongBidiValues != null)
            {
                // Once the strong pair is known, only its two values give a direction; every other
                // category, including the 0 left when invoking is off, yields None.
                if (category == _strongBidiValues.Item1)
                    return BidiDirection.LeftToRight;
                else if (category == _strongBidiValues.Item2)
                    return BidiDirection.RightToLeft;

                return BidiDirection.None;
            }


            // * Fall back for .NET 4.0 or lower.
            switch (category)
            {
                // Fallback table: categories 0 to 2 are left-to-right, 3 to 6 right-to-left, and 7
                // to 18 neutral; unknown values are reported and treated as left-to-right.
                case 0:
                case 1:
                case 2:
                    return BidiDirection.LeftToRight;
                case 3:
                case 4:
                case 5:
                case 6:
                    return BidiDirection.RightToLeft;
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                    return BidiDirection.None;
                default:
                    DebugProxy.Fail("Unknown Bidi Category");
                    return BidiDirection.LeftToRight;
            }
        }

        #endregion Bidi Text Methods

        #endregion Methods

        #region Properties

        #region Bidi Text Properties

        private static System.Type typeCharUnicodeInfo;

        private static System.Type TypeCharUnicodeInfo
        {
            get
            {
                if (typeCharUnicodeInfo == null)
                {
                    typeCharUnicodeInfo = typeof(System.Globalization.CharUnicodeInfo);
                }
                return typeCharUnicodeInfo;
            }
        }

        /// <summary>
        /// These flags are used both to find the method and to invoke it.
        /// </summary>
        static System.Reflection.BindingFlags getBidiCategoryBindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod;

        private static System.Reflection.MethodInfo getBidiCategoryMethodInfo;

        private static bool canInvokeGetBidiCategoryMethod = true;

        private static System.Reflection.MethodInfo GetBidiCategoryMethodInfo
        {
            get
            {
                // While the lookup returns null it would run again on each read, but
                // GetBidiCategoryDirection stops reading it after the first null.
                if (getBidiCategoryMethodInfo == null)
                {
                    getBidiCategoryMethodInfo = TypeCharUnicodeInfo.GetMethod("GetBidiCategory", getBidiCategoryBindingFlags, null, new Type[] { typeof(string), typeof(int) }, null);

                    if (getBidiCategoryMethodInfo != null)
                    {
                        var type = getBidiCategoryMethodInfo.ReturnType;
                        object leftToRight, rightToLeft;

                        // _strongBidiValues is set only when the return type is an enum named
                        // StrongBidiCategory that defines both StrongLeftToRight and
                        // StrongRightToLeft; otherwise the fallback table applies.
                        if (type.IsEnum
                            && type.Name == "StrongBidiCategory"
                            && Enum.TryParse(type, "StrongLeftToRight", out leftToRight)
                            && Enum.TryParse(type, "StrongRightToLeft", out rightToLeft))
                        {
                            _strongBidiValues = Tuple.Create(32, 64);
                        }
                    }
                }
                return getBidiCategoryMethodInfo;
            }
        }

        private static System.Tuple<int, int> _strongBidiValues = null;

        /// <summary>
        /// None marks a character that leaves the current flow unchanged.
        /// </summary>
        private enum BidiDirection
        {
            None = 0,
            LeftToRight = 1,
            RightToLeft = 2
        }

        #endregion Bidi Text Properties

        #endregion Properties
    }
}
