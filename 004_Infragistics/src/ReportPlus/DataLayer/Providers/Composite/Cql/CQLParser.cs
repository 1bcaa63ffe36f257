namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
{
using System;
using System.IO;
using System.Diagnostics;
using Antlr4.Runtime;
using Antlr4.Runtime.Atn;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using DFA = Antlr4.Runtime.Dfa.DFA;

[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.1")]
[System.CLSCompliant(false)]
public class CQLParser : Parser {
	protected static DFA[] decisionToDFA;
	protected static PredictionContextCache sharedContextCache = new PredictionContextCache();
	public const int
		T__0=1, SELECT=2, UNION=3, FROM=4, AS=5, ON=6, AND=7, LEFT=8, RIGHT=9, INNER=10,
		OUTER=11, JOIN=12, FULL=13, WORD=14, WHITESPACE=15, QUOTE=16, COMMA=17,
		EQ=18, LPAREN=19, RPAREN=20, LBRACKET=21, RBRACKET=22, BRACKETED_STRING=23,
		QUOTED_STRING=24;
	public const int
		RULE_cql = 0, RULE_selectStatement = 1, RULE_selectCore = 2, RULE_joinSource = 3,
		RULE_join = 4, RULE_singleSource = 5, RULE_joinConstraint = 6, RULE_eqConditions = 7,
		RULE_eqCondition = 8, RULE_projection = 9, RULE_tableAttributeAlias = 10,
		RULE_tableAttribute = 11, RULE_tableAlias = 12, RULE_attribute = 13, RULE_joinOp = 14,
		RULE_leftJoin = 15, RULE_innerJoin = 16, RULE_rightJoin = 17, RULE_fullOuterJoin = 18;
	public static readonly string[] ruleNames = {
		"cql", "selectStatement", "selectCore", "joinSource", "join", "singleSource",
		"joinConstraint", "eqConditions", "eqCondition", "projection", "tableAttributeAlias",
		"tableAttribute", "tableAlias", "attribute", "joinOp", "leftJoin", "innerJoin",
		"rightJoin", "fullOuterJoin"
	};

	private static readonly string[] _LiteralNames = {
		null, "'.'", null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, "','", "'='", "'('", "')'", "'['", "']'"
	};
	private static readonly string[] _SymbolicNames = {
		null, null, "SELECT", "UNION", "FROM", "AS", "ON", "AND", "LEFT", "RIGHT",
		"INNER", "OUTER", "JOIN", "FULL", "WORD", "WHITESPACE", "QUOTE", "COMMA",
		"EQ", "LPAREN", "RPAREN", "LBRACKET", "RBRACKET", "BRACKETED_STRING",
		"QUOTED_STRING"
	};
	public static readonly IVocabulary DefaultVocabulary = new Vocabulary(_LiteralNames, _SymbolicNames);

	[NotNull]
	public override IVocabulary Vocabulary
	{
		get
		{
			return DefaultVocabulary;
		}
	}

	public override string GrammarFileName { get { return "CQL.g4"; } }

	public override string[] RuleNames { get { return ruleNames; } }

	public override int[] SerializedAtn { get { return _serializedATN; } }

	private static int[] _serializedATN = {
		4,1,24,126,2,0,7,0,2,1,7,1,2,2,7,2,2,3,7,3,2,4,7,4,2,5,7,5,2,6,7,6,2,7,
		7,7,2,8,7,8,2,9,7,9,2,10,7,10,2,11,7,11,2,12,7,12,2,13,7,13,2,14,7,14,
		2,15,7,15,2,16,7,16,2,17,7,17,2,18,7,18,1,0,1,0,1,1,1,1,1,1,5,1,44,8,1,
		10,1,12,1,47,9,1,1,2,1,2,1,2,1,2,1,2,1,3,1,3,5,3,56,8,3,10,3,12,3,59,9,
		3,1,4,1,4,1,4,1,4,1,5,1,5,1,5,1,5,1,5,3,5,70,8,5,1,6,1,6,1,6,1,7,1,7,1,
		7,5,7,78,8,7,10,7,12,7,81,9,7,1,8,1,8,1,8,1,8,1,9,1,9,1,9,5,9,90,8,9,10,
		9,12,9,93,9,9,1,10,1,10,1,10,1,10,1,11,1,11,1,11,1,11,1,12,1,12,1,13,1,
		13,1,14,1,14,1,14,1,14,3,14,111,8,14,1,15,1,15,1,15,1,16,1,16,1,16,1,17,
		1,17,1,17,1,18,1,18,1,18,1,18,1,18,0,0,19,0,2,4,6,8,10,12,14,16,18,20,
		22,24,26,28,30,32,34,36,0,0,114,0,38,1,0,0,0,2,40,1,0,0,0,4,48,1,0,0,0,
		6,53,1,0,0,0,8,60,1,0,0,0,10,69,1,0,0,0,12,71,1,0,0,0,14,74,1,0,0,0,16,
		82,1,0,0,0,18,86,1,0,0,0,20,94,1,0,0,0,22,98,1,0,0,0,24,102,1,0,0,0,26,
		104,1,0,0,0,28,110,1,0,0,0,30,112,1,0,0,0,32,115,1,0,0,0,34,118,1,0,0,
		0,36,121,1,0,0,0,38,39,3,2,1,0,39,1,1,0,0,0,40,45,3,4,2,0,41,42,5,3,0,
		0,42,44,3,4,2,0,43,41,1,0,0,0,44,47,1,0,0,0,45,43,1,0,0,0,45,46,1,0,0,
		0,46,3,1,0,0,0,47,45,1,0,0,0,48,49,5,2,0,0,49,50,3,18,9,0,50,51,5,4,0,
		0,51,52,3,6,3,0,52,5,1,0,0,0,53,57,3,10,5,0,54,56,3,8,4,0,55,54,1,0,0,
		0,56,59,1,0,0,0,57,55,1,0,0,0,57,58,1,0,0,0,58,7,1,0,0,0,59,57,1,0,0,0,
		60,61,3,28,14,0,61,62,3,10,5,0,62,63,3,12,6,0,63,9,1,0,0,0,64,70,3,24,
		12,0,65,66,5,19,0,0,66,67,3,6,3,0,67,68,5,20,0,0,68,70,1,0,0,0,69,64,1,
		0,0,0,69,65,1,0,0,0,70,11,1,0,0,0,71,72,5,6,0,0,72,73,3,14,7,0,73,13,1,
		0,0,0,74,79,3,16,8,0,75,76,5,7,0,0,76,78,3,16,8,0,77,75,1,0,0,0,78,81,
		1,0,0,0,79,77,1,0,0,0,79,80,1,0,0,0,80,15,1,0,0,0,81,79,1,0,0,0,82,83,
		3,22,11,0,83,84,5,18,0,0,84,85,3,22,11,0,85,17,1,0,0,0,86,91,3,20,10,0,
		87,88,5,17,0,0,88,90,3,20,10,0,89,87,1,0,0,0,90,93,1,0,0,0,91,89,1,0,0,
		0,91,92,1,0,0,0,92,19,1,0,0,0,93,91,1,0,0,0,94,95,3,22,11,0,95,96,5,5,
		0,0,96,97,3,26,13,0,97,21,1,0,0,0,98,99,3,24,12,0,99,100,5,1,0,0,100,101,
		3,26,13,0,101,23,1,0,0,0,102,103,5,14,0,0,103,25,1,0,0,0,104,105,5,23,
		0,0,105,27,1,0,0,0,106,111,3,30,15,0,107,111,3,32,16,0,108,111,3,34,17,
		0,109,111,3,36,18,0,110,106,1,0,0,0,110,107,1,0,0,0,110,108,1,0,0,0,110,
		109,1,0,0,0,111,29,1,0,0,0,112,113,5,8,0,0,113,114,5,12,0,0,114,31,1,0,
		0,0,115,116,5,10,0,0,116,117,5,12,0,0,117,33,1,0,0,0,118,119,5,9,0,0,119,
		120,5,12,0,0,120,35,1,0,0,0,121,122,5,13,0,0,122,123,5,11,0,0,123,124,
		5,12,0,0,124,37,1,0,0,0,6,45,57,69,79,91,110
	};

	public static readonly ATN _ATN =
		new ATNDeserializer().Deserialize(_serializedATN);

	static CQLParser() {
		decisionToDFA = new DFA[_ATN.NumberOfDecisions];
		for (int i = 0; i < _ATN.NumberOfDecisions; i++) {
			decisionToDFA[i] = new DFA(_ATN.GetDecisionState(i), i);
		}
	}

	public CQLParser(ITokenStream input) : this(input, Console.Out, Console.Error) { }

	public CQLParser(ITokenStream input, TextWriter output, TextWriter errorOutput)
		: base(input, output, errorOutput)
	{
		Interpreter = new ParserATNSimulator(this, _ATN, decisionToDFA, sharedContextCache);
	}

	[RuleVersion(0)]
	public CqlContext cql() {
		CqlContext _localctx = new CqlContext(Context, State);
		EnterRule(_localctx, 0, RULE_cql);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 38;
			selectStatement();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public SelectStatementContext selectStatement() {
		SelectStatementContext _localctx = new SelectStatementContext(Context, State);
		EnterRule(_localctx, 2, RULE_selectStatement);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 40;
			selectCore();
			State = 45;
			ErrorHandler.Sync(this);
			_la = TokenStream.LA(1);
			while (_la==UNION) {
				{
				{
				State = 41;
				Match(UNION);
				State = 42;
				selectCore();
				}
				}
				State = 47;
				ErrorHandler.Sync(this);
				_la = TokenStream.LA(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public SelectCoreContext selectCore() {
		SelectCoreContext _localctx = new SelectCoreContext(Context, State);
		EnterRule(_localctx, 4, RULE_selectCore);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 48;
			Match(SELECT);
			State = 49;
			projection();
			State = 50;
			Match(FROM);
			State = 51;
			joinSource();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public JoinSourceContext joinSource() {
		JoinSourceContext _localctx = new JoinSourceContext(Context, State);
		EnterRule(_localctx, 6, RULE_joinSource);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 53;
			singleSource();
			State = 57;
			ErrorHandler.Sync(this);
			_la = TokenStream.LA(1);
			while ((((_la) & ~0x3f) == 0 && ((1L << _la) & 9984L) != 0)) {
				{
				{
				State = 54;
				join();
				}
				}
				State = 59;
				ErrorHandler.Sync(this);
				_la = TokenStream.LA(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public JoinContext join() {
		JoinContext _localctx = new JoinContext(Context, State);
		EnterRule(_localctx, 8, RULE_join);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 60;
			joinOp();
			State = 61;
			singleSource();
			State = 62;
			joinConstraint();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public SingleSourceContext singleSource() {
		SingleSourceContext _localctx = new SingleSourceContext(Context, State);
		EnterRule(_localctx, 10, RULE_singleSource);
		try {
			State = 69;
			ErrorHandler.Sync(this);
			switch (TokenStream.LA(1)) {
			case WORD:
				EnterOuterAlt(_localctx, 1);
				{
				State = 64;
				tableAlias();
				}
				break;
			case LPAREN:
				EnterOuterAlt(_localctx, 2);
				{
				State = 65;
				Match(LPAREN);
				State = 66;
				joinSource();
				State = 67;
				Match(RPAREN);
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public JoinConstraintContext joinConstraint() {
		JoinConstraintContext _localctx = new JoinConstraintContext(Context, State);
		EnterRule(_localctx, 12, RULE_joinConstraint);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 71;
			Match(ON);
			State = 72;
			eqConditions();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public EqConditionsContext eqConditions() {
		EqConditionsContext _localctx = new EqConditionsContext(Context, State);
		EnterRule(_localctx, 14, RULE_eqConditions);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 74;
			eqCondition();
			State = 79;
			ErrorHandler.Sync(this);
			_la = TokenStream.LA(1);
			while (_la==AND) {
				{
				{
				State = 75;
				Match(AND);
				State = 76;
				eqCondition();
				}
				}
				State = 81;
				ErrorHandler.Sync(this);
				_la = TokenStream.LA(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public EqConditionContext eqCondition() {
		EqConditionContext _localctx = new EqConditionContext(Context, State);
		EnterRule(_localctx, 16, RULE_eqCondition);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 82;
			tableAttribute();
			State = 83;
			Match(EQ);
			State = 84;
			tableAttribute();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public ProjectionContext projection() {
		ProjectionContext _localctx = new ProjectionContext(Context, State);
		EnterRule(_localctx, 18, RULE_projection);
		int _la;
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 86;
			tableAttributeAlias();
			State = 91;
			ErrorHandler.Sync(this);
			_la = TokenStream.LA(1);
			while (_la==COMMA) {
				{
				{
				State = 87;
				Match(COMMA);
				State = 88;
				tableAttributeAlias();
				}
				}
				State = 93;
				ErrorHandler.Sync(this);
				_la = TokenStream.LA(1);
			}
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public TableAttributeAliasContext tableAttributeAlias() {
		TableAttributeAliasContext _localctx = new TableAttributeAliasContext(Context, State);
		EnterRule(_localctx, 20, RULE_tableAttributeAlias);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 94;
			tableAttribute();
			State = 95;
			Match(AS);
			State = 96;
			attribute();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public TableAttributeContext tableAttribute() {
		TableAttributeContext _localctx = new TableAttributeContext(Context, State);
		EnterRule(_localctx, 22, RULE_tableAttribute);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 98;
			tableAlias();
			State = 99;
			Match(T__0);
			State = 100;
			attribute();
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public TableAliasContext tableAlias() {
		TableAliasContext _localctx = new TableAliasContext(Context, State);
		EnterRule(_localctx, 24, RULE_tableAlias);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 102;
			Match(WORD);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public AttributeContext attribute() {
		AttributeContext _localctx = new AttributeContext(Context, State);
		EnterRule(_localctx, 26, RULE_attribute);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 104;
			Match(BRACKETED_STRING);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public JoinOpContext joinOp() {
		JoinOpContext _localctx = new JoinOpContext(Context, State);
		EnterRule(_localctx, 28, RULE_joinOp);
		try {
			State = 110;
			ErrorHandler.Sync(this);
			switch (TokenStream.LA(1)) {
			case LEFT:
				EnterOuterAlt(_localctx, 1);
				{
				State = 106;
				leftJoin();
				}
				break;
			case INNER:
				EnterOuterAlt(_localctx, 2);
				{
				State = 107;
				innerJoin();
				}
				break;
			case RIGHT:
				EnterOuterAlt(_localctx, 3);
				{
				State = 108;
				rightJoin();
				}
				break;
			case FULL:
				EnterOuterAlt(_localctx, 4);
				{
				State = 109;
				fullOuterJoin();
				}
				break;
			default:
				throw new NoViableAltException(this);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public LeftJoinContext leftJoin() {
		LeftJoinContext _localctx = new LeftJoinContext(Context, State);
		EnterRule(_localctx, 30, RULE_leftJoin);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 112;
			Match(LEFT);
			State = 113;
			Match(JOIN);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public InnerJoinContext innerJoin() {
		InnerJoinContext _localctx = new InnerJoinContext(Context, State);
		EnterRule(_localctx, 32, RULE_innerJoin);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 115;
			Match(INNER);
			State = 116;
			Match(JOIN);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public RightJoinContext rightJoin() {
		RightJoinContext _localctx = new RightJoinContext(Context, State);
		EnterRule(_localctx, 34, RULE_rightJoin);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 118;
			Match(RIGHT);
			State = 119;
			Match(JOIN);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	[RuleVersion(0)]
	public FullOuterJoinContext fullOuterJoin() {
		FullOuterJoinContext _localctx = new FullOuterJoinContext(Context, State);
		EnterRule(_localctx, 36, RULE_fullOuterJoin);
		try {
			EnterOuterAlt(_localctx, 1);
			{
			State = 121;
			Match(FULL);
			State = 122;
			Match(OUTER);
			State = 123;
			Match(JOIN);
			}
		}
		catch (RecognitionException re) {
			_localctx.exception = re;
			ErrorHandler.ReportError(this, re);
			ErrorHandler.Recover(this, re);
		}
		finally {
			ExitRule();
		}
		return _localctx;
	}

	public class CqlContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public SelectStatementContext selectStatement() {
			return GetRuleContext<SelectStatementContext>(0);
		}
		public CqlContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_cql; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterCql(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitCql(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitCql(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SelectStatementContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public SelectCoreContext[] selectCore() {
			return GetRuleContexts<SelectCoreContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public SelectCoreContext selectCore(int i) {
			return GetRuleContext<SelectCoreContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode[] UNION() { return GetTokens(CQLParser.UNION); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode UNION(int i) {
			return GetToken(CQLParser.UNION, i);
		}
		public SelectStatementContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_selectStatement; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterSelectStatement(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitSelectStatement(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSelectStatement(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SelectCoreContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode SELECT() { return GetToken(CQLParser.SELECT, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ProjectionContext projection() {
			return GetRuleContext<ProjectionContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode FROM() { return GetToken(CQLParser.FROM, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinSourceContext joinSource() {
			return GetRuleContext<JoinSourceContext>(0);
		}
		public SelectCoreContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_selectCore; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterSelectCore(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitSelectCore(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSelectCore(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class JoinSourceContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public SingleSourceContext singleSource() {
			return GetRuleContext<SingleSourceContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinContext[] join() {
			return GetRuleContexts<JoinContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinContext join(int i) {
			return GetRuleContext<JoinContext>(i);
		}
		public JoinSourceContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_joinSource; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterJoinSource(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitJoinSource(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitJoinSource(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class JoinContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinOpContext joinOp() {
			return GetRuleContext<JoinOpContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public SingleSourceContext singleSource() {
			return GetRuleContext<SingleSourceContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinConstraintContext joinConstraint() {
			return GetRuleContext<JoinConstraintContext>(0);
		}
		public JoinContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_join; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitJoin(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class SingleSourceContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAliasContext tableAlias() {
			return GetRuleContext<TableAliasContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode LPAREN() { return GetToken(CQLParser.LPAREN, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public JoinSourceContext joinSource() {
			return GetRuleContext<JoinSourceContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode RPAREN() { return GetToken(CQLParser.RPAREN, 0); }
		public SingleSourceContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_singleSource; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterSingleSource(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitSingleSource(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitSingleSource(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class JoinConstraintContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode ON() { return GetToken(CQLParser.ON, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public EqConditionsContext eqConditions() {
			return GetRuleContext<EqConditionsContext>(0);
		}
		public JoinConstraintContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_joinConstraint; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterJoinConstraint(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitJoinConstraint(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitJoinConstraint(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class EqConditionsContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public EqConditionContext[] eqCondition() {
			return GetRuleContexts<EqConditionContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public EqConditionContext eqCondition(int i) {
			return GetRuleContext<EqConditionContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode[] AND() { return GetTokens(CQLParser.AND); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode AND(int i) {
			return GetToken(CQLParser.AND, i);
		}
		public EqConditionsContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_eqConditions; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterEqConditions(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitEqConditions(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEqConditions(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class EqConditionContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAttributeContext[] tableAttribute() {
			return GetRuleContexts<TableAttributeContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAttributeContext tableAttribute(int i) {
			return GetRuleContext<TableAttributeContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode EQ() { return GetToken(CQLParser.EQ, 0); }
		public EqConditionContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_eqCondition; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterEqCondition(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitEqCondition(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitEqCondition(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class ProjectionContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAttributeAliasContext[] tableAttributeAlias() {
			return GetRuleContexts<TableAttributeAliasContext>();
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAttributeAliasContext tableAttributeAlias(int i) {
			return GetRuleContext<TableAttributeAliasContext>(i);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode[] COMMA() { return GetTokens(CQLParser.COMMA); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode COMMA(int i) {
			return GetToken(CQLParser.COMMA, i);
		}
		public ProjectionContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_projection; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterProjection(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitProjection(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitProjection(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class TableAttributeAliasContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAttributeContext tableAttribute() {
			return GetRuleContext<TableAttributeContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode AS() { return GetToken(CQLParser.AS, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public AttributeContext attribute() {
			return GetRuleContext<AttributeContext>(0);
		}
		public TableAttributeAliasContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_tableAttributeAlias; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterTableAttributeAlias(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitTableAttributeAlias(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitTableAttributeAlias(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class TableAttributeContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public TableAliasContext tableAlias() {
			return GetRuleContext<TableAliasContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public AttributeContext attribute() {
			return GetRuleContext<AttributeContext>(0);
		}
		public TableAttributeContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_tableAttribute; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterTableAttribute(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitTableAttribute(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitTableAttribute(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class TableAliasContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode WORD() { return GetToken(CQLParser.WORD, 0); }
		public TableAliasContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_tableAlias; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterTableAlias(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitTableAlias(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitTableAlias(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class AttributeContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode BRACKETED_STRING() { return GetToken(CQLParser.BRACKETED_STRING, 0); }
		public AttributeContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_attribute; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterAttribute(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitAttribute(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitAttribute(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class JoinOpContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public LeftJoinContext leftJoin() {
			return GetRuleContext<LeftJoinContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public InnerJoinContext innerJoin() {
			return GetRuleContext<InnerJoinContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public RightJoinContext rightJoin() {
			return GetRuleContext<RightJoinContext>(0);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public FullOuterJoinContext fullOuterJoin() {
			return GetRuleContext<FullOuterJoinContext>(0);
		}
		public JoinOpContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_joinOp; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterJoinOp(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitJoinOp(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitJoinOp(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class LeftJoinContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode LEFT() { return GetToken(CQLParser.LEFT, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode JOIN() { return GetToken(CQLParser.JOIN, 0); }
		public LeftJoinContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_leftJoin; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterLeftJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitLeftJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitLeftJoin(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class InnerJoinContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode INNER() { return GetToken(CQLParser.INNER, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode JOIN() { return GetToken(CQLParser.JOIN, 0); }
		public InnerJoinContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_innerJoin; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterInnerJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitInnerJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitInnerJoin(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class RightJoinContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode RIGHT() { return GetToken(CQLParser.RIGHT, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode JOIN() { return GetToken(CQLParser.JOIN, 0); }
		public RightJoinContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_rightJoin; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterRightJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitRightJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitRightJoin(this);
			else return visitor.VisitChildren(this);
		}
	}

	public class FullOuterJoinContext : ParserRuleContext {
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode FULL() { return GetToken(CQLParser.FULL, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode OUTER() { return GetToken(CQLParser.OUTER, 0); }
		[System.Diagnostics.DebuggerNonUserCode]
		public ITerminalNode JOIN() { return GetToken(CQLParser.JOIN, 0); }
		public FullOuterJoinContext(ParserRuleContext parent, int invokingState)
			: base(parent, invokingState)
		{
		}
		public override int RuleIndex { get { return RULE_fullOuterJoin; } }
		[System.Diagnostics.DebuggerNonUserCode]
		public override void EnterRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.EnterFullOuterJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override void ExitRule(IParseTreeListener listener) {
			ICQLListener typedListener = listener as ICQLListener;
			if (typedListener != null) typedListener.ExitFullOuterJoin(this);
		}
		[System.Diagnostics.DebuggerNonUserCode]
		public override TResult Accept<TResult>(IParseTreeVisitor<TResult> visitor) {
			ICQLVisitor<TResult> typedVisitor = visitor as ICQLVisitor<TResult>;
			if (typedVisitor != null) return typedVisitor.VisitFullOuterJoin(this);
			else return visitor.VisitChildren(this);
		}
	}
}
} // namespace Infragistics.ReportPlus.DataLayer.Providers.Composite.Cql
