/*
 * Wraps a System.Text.StringBuilder behind the native string helpers. Clear replaces the builder
 * with a new one rather than emptying it, and the constructor calls Clear to create the first
 * builder.
 */
namespace Infragistics
{
    public class CPStringBuilder
    {
        private System.Text.StringBuilder _sb;

        public CPStringBuilder()
        {
            Clear();
        }

        public void Clear()
        {
            _sb = NativeStringUtility.CreateStringBuilder(20);
        }

        public string GetText()
        {
            return NativeStringUtility.GetStringFromBuilder(_sb);
        }

        public void Append(string s)
        {
            _sb.Append(s);
        }

        public int Length
        {
            get
            {
                return NativeStringUtility.GetStringBuilderLength(this._sb);
            }
        }
    }
}
