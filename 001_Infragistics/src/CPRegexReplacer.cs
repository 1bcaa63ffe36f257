/*
 * Delegate that maps one regex match to its replacement text.
 */
namespace Infragistics;

[DontTranslate]
public delegate string CPRegexMatchEvaluator(CPRegexMatch match);
