/*
 * Holds the calc engine's function registry and the pieces it starts with. The constructor fills a
 * fixed array of operator functions indexed by UltraCalcOperatorFunction and registers the
 * reference operators xlintersect, xlrange and xlunion by name. It then calls
 * UltraCalcFunctionLoader.RegisterLoader and hands itself to the static Loader hook, if one is
 * set, to add more functions. A later registration under an existing name replaces the earlier
 * one. HyperlinkResult pairs a link location with its display text, and the two ObjectPool classes
 * recycle up to 1024 released objects each, last in, first out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.CalcEngine
{
    /// <summary>
    /// Pairs a link target with the text shown for it; both fields are fixed at construction.
    /// </summary>
    internal class HyperlinkResult
    {
        #region Fields
        public readonly string FriendlyName;
        public readonly string LinkLocation;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Arguments arrive link first, then display text, the reverse of the field order.
        /// </summary>
        public HyperlinkResult(string linkLocation, string friendlyName)
        {
            this.FriendlyName = friendlyName;
            this.LinkLocation = linkLocation;
        }
        #endregion Constructor

        #region ToString
        /// <summary>
        /// Displays the friendly name only, which is null when none was given.
        /// </summary>
        public override string ToString()
        {
            return this.FriendlyName;
        }
        #endregion ToString
    }



    #region UltraCalcFunctionXLIntersect class
    
    /// <summary>
    /// Implements xlintersect by handing two references on the same worksheet to
    /// RegionGroupCalcReference.Intersect.
    /// </summary>
    internal class UltraCalcFunctionXLIntersect : BuiltInFunctionBase
    {
        public const string FunctionName = "xlintersect";

        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The right operand is popped first. An error operand is returned as is, and the right
            // one is checked before the left is even popped.
            ExcelCalcValue arg1 = numberStack.Pop();
            if (arg1.IsError)
                return arg1;

            ExcelCalcValue arg2 = numberStack.Pop();
            if (arg2.IsError)
                return arg2;

            // Only references are accepted; a plain value on either side gives #VALUE!.
            if (!arg1.IsReference || !arg2.IsReference)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference
                calcRef1 = Infragistics.Documents.Excel.FormulaUtilities
                    .CalcEngine.RegionGroupCalcReference.FromReference(arg1.ToReference()),
                calcRef2 = Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
                    .RegionGroupCalcReference.FromReference(arg2.ToReference());

            // Both sides must convert to region group references on one non-null worksheet;
            // otherwise the result is #VALUE!.
            if (calcRef1 == null || calcRef2 == null || calcRef1.Worksheet == null || calcRef1.Worksheet != calcRef2.Worksheet)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            IExcelCalcReference intersected =
                Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference.Intersect(calcRef1, calcRef2);

            // When Intersect returns null, the result is #NULL! rather than #VALUE!.
            if (intersected == null)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Null));

            return new ExcelCalcValue(intersected);
        }

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        public override string Name { get { return FunctionName; } }

        /// <summary>
        /// Gets the min number of arguments.
        /// </summary>
        public override int MinArgs { get { return 2; } }

        /// <summary>
        /// Gets the max number of arguments.
        /// </summary>
        public override int MaxArgs { get { return 2; } }

        #region GetExpectedParameterClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference
                : base.GetExpectedParameterClass(index);
        }

        #endregion GetExpectedParameterClass

        #region ReturnTokenClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference; } }

        #endregion ReturnTokenClass

        /// <summary>
        /// Returns false for every parameter; Evaluate works only with references and turns
        /// anything else into #VALUE!.
        /// </summary>
        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return false;
        }
    }

    #endregion // UltraCalcFunctionXLIntersect class

    #region UltraCalcFunctionXLRange class
    
    /// <summary>
    /// Implements xlrange with the same argument checks as xlintersect; the result is whatever
    /// RegionGroupCalcReference.Range builds from the two references.
    /// </summary>
    internal class UltraCalcFunctionXLRange : BuiltInFunctionBase
    {
        public const string FunctionName = "xlrange";

        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            ExcelCalcValue arg1 = numberStack.Pop();
            if (arg1.IsError)
                return arg1;

            ExcelCalcValue arg2 = numberStack.Pop();
            if (arg2.IsError)
                return arg2;

            if (!arg1.IsReference || !arg2.IsReference)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference
                calcRef1 = Infragistics.Documents.Excel.FormulaUtilities
                    .CalcEngine.RegionGroupCalcReference.FromReference(arg1.ToReference()),
                calcRef2 = Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
                    .RegionGroupCalcReference.FromReference(arg2.ToReference());

            if (calcRef1 == null || calcRef2 == null || calcRef1.Worksheet == null || calcRef1.Worksheet != calcRef2.Worksheet)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // calcRef1 came from the right operand and calcRef2 from the left, and they are passed
            // to Range in that order.
            return new ExcelCalcValue(Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference.Range(calcRef1, calcRef2));
        }

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        public override string Name { get { return FunctionName; } }

        /// <summary>
        /// Gets the min number of arguments.
        /// </summary>
        public override int MinArgs { get { return 2; } }

        /// <summary>
        /// Gets the max number of arguments.
        /// </summary>
        public override int MaxArgs { get { return 2; } }

        #region GetExpectedParameterClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference
                : base.GetExpectedParameterClass(index);
        }

        #endregion GetExpectedParameterClass

        #region ReturnTokenClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference; } }

        #endregion ReturnTokenClass

        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return false;
        }
    }

    #endregion // UltraCalcFunctionXLRange class

    #region UltraCalcFunctionXLUnion class
    
    /// <summary>
    /// Implements xlunion with the same argument checks as the other two reference operators.
    /// </summary>
    internal class UltraCalcFunctionXLUnion : BuiltInFunctionBase
    {
        public const string FunctionName = "xlunion";

        /// <summary>
        /// Evaluates the function.
        /// </summary>
        protected override ExcelCalcValue Evaluate(ExcelCalcNumberStack numberStack, int argumentCount)
        {
            // The first value popped is the right-hand operand, so Union receives it second and
            // the areas stay in the order written.
            ExcelCalcValue arg1 = numberStack.Pop();
            if (arg1.IsError)
                return arg1;

            ExcelCalcValue arg2 = numberStack.Pop();
            if (arg2.IsError)
                return arg2;

            if (!arg1.IsReference || !arg2.IsReference)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference
                calcRef1 = Infragistics.Documents.Excel.FormulaUtilities
                    .CalcEngine.RegionGroupCalcReference.FromReference(arg1.ToReference()),
                calcRef2 = Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
                    .RegionGroupCalcReference.FromReference(arg2.ToReference());

            if (calcRef1 == null || calcRef2 == null || calcRef1.Worksheet == null || calcRef1.Worksheet != calcRef2.Worksheet)
                return new ExcelCalcValue(new ExcelCalcErrorValue(ExcelCalcErrorCode.Value));

            // Arguments are swapped here so the left operand's reference goes to Union first.
            return new ExcelCalcValue(Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RegionGroupCalcReference.Union(calcRef2, calcRef1));
        }

        /// <summary>
        /// Gets the name of the function.
        /// </summary>
        public override string Name { get { return FunctionName; } }

        /// <summary>
        /// Gets the min number of arguments.
        /// </summary>
        public override int MinArgs { get { return 2; } }

        /// <summary>
        /// Gets the max number of arguments.
        /// </summary>
        public override int MaxArgs { get { return 2; } }

        #region GetExpectedParameterClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass GetExpectedParameterClass(int index)
        {
            return index == 0 || index == 1
                ? Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference
                : base.GetExpectedParameterClass(index);
        }

        #endregion GetExpectedParameterClass

        #region ReturnTokenClass

        internal override Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass ReturnTokenClass { get { return Infragistics.Documents.Excel.FormulaUtilities.Tokens.TokenClass.Reference; } }

        #endregion ReturnTokenClass

        internal override bool WillParameterBeDereferenced(int parameterIndex)
        {
            return false;
        }
    }

    #endregion // UltraCalcFunctionXLUnion class

    internal class UltraCalcFunctionFactory : IEnumerable
    {
        /// <summary>
        /// Built once when the type initializes. Loader is consulted only inside the constructor,
        /// so a Loader assigned after Default exists does not add to it.
        /// </summary>
        internal static readonly UltraCalcFunctionFactory Default = new UltraCalcFunctionFactory();

        /// <summary>
        /// Named functions keyed by lowercased name; each name maps to one function.
        /// </summary>
        private Dictionary<string, ExcelCalcFunction> functions;
        /// <summary>
        /// Operator functions indexed by the integer value of UltraCalcOperatorFunction.
        /// </summary>
        private ExcelCalcFunction[] operators;

        /// <summary>
        /// Optional hook run at the end of every constructor, after the built-in entries are in
        /// place, so entries it adds under an existing name replace them.
        /// </summary>
        internal static Action<UltraCalcFunctionFactory> Loader { get; set; }

        public UltraCalcFunctionFactory()
        {
            // Init the operators array.
            this.operators = new ExcelCalcFunction[15];
            // Each operator is stored at the slot given by its enum value, so GetOperator can
            // index the array directly without searching.
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Plus] = new UltraCalcFunctionPlus();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Minus] = new UltraCalcFunctionMinus();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Multiply] = new UltraCalcFunctionMultiply();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Divide] = new UltraCalcFunctionDivide();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Equal] = new UltraCalcFunctionEqual();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.NotEqual] = new UltraCalcFunctionNE();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.GreaterThanOrEqual] = new UltraCalcFunctionGE();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.GreaterThan] = new UltraCalcFunctionGT();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.LessThanOrEqual] = new UltraCalcFunctionLE();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.LessThan] = new UltraCalcFunctionLT();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Concat] = new UltraCalcFunctionConcat();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Expon] = new UltraCalcFunctionExpon();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.Percent] = new UltraCalcFunctionPercent();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.UnaryMinus] = new UltraCalcFunctionUnaryMinus();
            this.operators[(int)Infragistics.Documents.Excel.CalcEngine.UltraCalcOperatorFunction.UnaryPlus] = new UltraCalcFunctionUnaryPlus();

            // Keys are stored lowercased by GetFunctionName, but the indexer looks names up as
            // given, so matching other casings rests on the comparer supplied here.
            this.functions = new Dictionary<string, ExcelCalcFunction>(Infragistics.Documents.Core.StringUtilities.StringComparerInvariantCultureIgnoreCase);

            this.Add(new UltraCalcFunctionXLIntersect());
            this.Add(new UltraCalcFunctionXLRange());
            this.Add(new UltraCalcFunctionXLUnion());

            // RegisterLoader runs before Loader is read, so anything it assigns to Loader takes
            // effect for this instance.
            Infragistics.Documents.Excel.CalcEngine.UltraCalcFunctionLoader.RegisterLoader();
            // Loader is copied to a local so the null check and the call use the same delegate.
            var loader = Loader;
            if (loader != null)
                loader(this);
        }

        /// <summary>
        /// A null name and a name not registered both yield null instead of throwing.
        /// </summary>
        public ExcelCalcFunction this[string functionName]
        {
            get
            {
                if (functionName == null)
                    return null;

                ExcelCalcFunction result;
                this.functions.TryGetValue(functionName, out result);
                return result;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException on a null function, and returns false and registers nothing
        /// when the name is null or empty. Otherwise it stores the function, replacing any earlier
        /// one with the same lowercased name; for example, adding functions named "SUM" and then
        /// "sum" keeps only the second.
        /// </summary>
        public bool Add(ExcelCalcFunction function)
        {
            if (function == null)
                throw new ArgumentNullException();
            string name = this.GetFunctionName(function);
            if (name.Length == 0)
                return false;
            this.functions[name] = function;
            return true;
        }

        /// <summary>
        /// Registers every concrete subclass of ExcelCalcFunction found in the assembly, including
        /// indirect subclasses. Returns false only for a null assembly, and true even when nothing
        /// was added.
        /// </summary>
        public bool AddLibrary(Assembly assembly)
        {
            if (assembly == null)
                return false;

            // GetTypes throws ReflectionTypeLoadException when some types in the assembly cannot
            // be loaded, and that exception is not caught here.
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(ExcelCalcFunction)) && !type.IsAbstract)
                {
                    // CreateInstance uses the public parameterless constructor, so a function type
                    // without one throws MissingMethodException here.
                    var instance = assembly.CreateInstance(type.FullName);
                    // Add's result is ignored, so a type whose Name is null or empty is skipped
                    // without notice.
                    var calcFunction = instance as ExcelCalcFunction;
                    if (calcFunction != null)
                        this.Add(calcFunction);
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the name of the function
        /// </summary>
        private string GetFunctionName(ExcelCalcFunction function)
        {
            // A null name becomes the empty string, which Add refuses. Other names are lowercased
            // with the invariant culture; for example, "VLookup" becomes "vlookup".
            string name = function.Name;
            return name == null ? string.Empty : name.ToLower(CultureInfo.InvariantCulture);
        }

        #region Validate Operators Arrays

        /// <summary>
        /// Compiled in only for DEBUG builds; asserts that every filled slot holds the operator
        /// whose Operator value equals its index.
        /// </summary>
        [Conditional("DEBUG")]
        private void ValidateOperatorList()
        {
            for (int i = 0; i < this.operators.Length; i++)
                System.Diagnostics.Debug.Assert(this.operators[i] == null || (int)this.operators[i].Operator == i);
        }

        #endregion // Validate Operators Arrays

        #region GetOperator

        /// <summary>
        /// A value outside the array bounds throws IndexOutOfRangeException, and an unfilled slot
        /// returns null.
        /// </summary>
        public ExcelCalcFunction GetOperator(UltraCalcOperatorFunction operatorType)
        {
            int operatorValue = (int)operatorType;
            return this.operators[operatorValue];
        }

        #endregion // GetOperator

        #region IEnumerable Members
        /// <summary>
        /// Yields only the named functions from the dictionary, in dictionary order; operators in
        /// the array are not included.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (var func in this.functions)
            {
                yield return func.Value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Recycles objects last in, first out: released items are stacked in a fixed array and handed
    /// back before the factory is called. Releasing A then B makes the next two GetItem calls
    /// return B, then A.
    /// </summary>
    internal class ObjectPool<T> where T : class
    {
        private const int MaxSize = 1024;

        private readonly Func<T> _factoryMethod;
        private readonly T[] _availableItems = new T[MaxSize];

        /// <summary>
        /// Count of stored items and the slot the next release writes to; it ranges from 0 to
        /// MaxSize.
        /// </summary>
        private int _freeIndex;

        public ObjectPool(Func<T> factoryMethod)
        {
            _factoryMethod = factoryMethod;
        }

        /// <summary>
        /// Returns a stored item when there is one, otherwise a new one from the factory method.
        /// Stored items are returned without any reset.
        /// </summary>
        public T GetItem()
        {
            return _freeIndex > 0
                ? _availableItems[--_freeIndex]
                : _factoryMethod();
        }

        public void OnItemReleased(T item)
        {
            // Once 1024 items are stored, further released items are not kept and are left to the
            // garbage collector.
            if (_freeIndex == MaxSize)
                return;

            _availableItems[_freeIndex++] = item;
        }
    }

    /// <summary>
    /// Keeps the same stack of up to 1024 items as ObjectPool&lt;T&gt;, but each request carries an
    /// argument used to build or re-prepare the item.
    /// </summary>
    internal class ObjectPool<T, TArg> where T : class
    {
        private const int MaxSize = 1024;

        private readonly Func<TArg, T> _factoryMethod;
        /// <summary>
        /// Called on a recycled item with the new argument; items fresh from the factory are not
        /// passed through it.
        /// </summary>
        private readonly Action<T, TArg> _reInitializeMethod;
        private readonly T[] _availableItems = new T[MaxSize];

        private int _freeIndex;

        public ObjectPool(Func<TArg, T> factoryMethod, Action<T, TArg> reInitializeMethod)
        {
            _factoryMethod = factoryMethod;
            _reInitializeMethod = reInitializeMethod;
        }

        public T GetItem(TArg argument)
        {
            if (_freeIndex <= 0)
                return _factoryMethod(argument);

            // Releasing does not touch an item, so reinitialising it at hand-out is what gives a
            // reused item the current argument.
            var item = _availableItems[--_freeIndex];
            _reInitializeMethod(item, argument);
            return item;
        }

        public void OnItemReleased(T item)
        {
            if (_freeIndex == MaxSize)
                return;

            _availableItems[_freeIndex++] = item;
        }
    }
}
