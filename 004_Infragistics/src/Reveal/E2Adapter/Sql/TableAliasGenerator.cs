/*
 * Hands out single-letter table aliases in sequence starting at 'A' (A, B, C and so on); Reset
 * starts again at 'A'.
 */
using System;

namespace Infragistics.Reveal.E2Adapter.Sql
{
    public class TableAliasGenerator
    {
        private char nextAlias;

        public TableAliasGenerator()
        {
            Init();
        }

        private void Init()
        {
            nextAlias = 'A';
        }

        public void Reset()
        {
            Init();
        }

        public String NextAlias()
        {
            String result = NativeStringUtility.CharToString(nextAlias);
            nextAlias++;
            return result;
        }
    }
}
