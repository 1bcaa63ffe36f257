/*
 * Parses CQL text, first looking up an already parsed result stored under the exact same text in a
 * shared static dictionary, and otherwise handing the text to CqlNativeParser.
 */
using Infragistics.ReportPlus.DataLayer.Engine.Expressions;

namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
	public class CqlExprParser
	{
		static System.Collections.Generic.Dictionary<string, object> parsingCache = new System.Collections.Generic.Dictionary<string, object>();

		public static ExprParsedExpression Parse(string expressionText)
		{
			ExprParsedExpression cachedExpression = null;

			// The lookup runs inside NativeDataLayerUtility.Lock on the dictionary itself, so
			// concurrent callers read it under one lock.
			NativeDataLayerUtility.Lock(parsingCache, new DataLayerLockBlock(() =>
				{
					if (parsingCache.ContainsKey(expressionText))
					{
						cachedExpression = (ExprParsedExpression)parsingCache[expressionText];
					}
				}));

			if (cachedExpression != null)
			{
				return cachedExpression;
			}

			return CqlNativeParser.ParseExpression(expressionText);
		}
	}

}
