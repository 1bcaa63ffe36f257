grammar CQL;

cql : selectStatement ;

selectStatement : selectCore ( UNION selectCore )* ;

selectCore : SELECT projection FROM joinSource ;

joinSource : singleSource ( join )* ;

join : joinOp singleSource joinConstraint ;

singleSource
    : tableAlias
    | LPAREN joinSource RPAREN
    ;

joinConstraint : ON eqConditions ;

eqConditions : eqCondition ( AND eqCondition )* ;

eqCondition : tableAttribute EQ tableAttribute ;

projection : tableAttributeAlias ( COMMA tableAttributeAlias )* ;

tableAttributeAlias : tableAttribute AS attribute ;

tableAttribute : tableAlias '.' attribute ;

tableAlias : WORD ;

attribute : BRACKETED_STRING ;

joinOp
    : leftJoin
    | innerJoin
    | rightJoin
    | fullOuterJoin
    ;

leftJoin : LEFT JOIN ;

innerJoin : INNER JOIN ;

rightJoin : RIGHT JOIN ;

fullOuterJoin : FULL OUTER JOIN ;

// Keywords are matched without regard to case ("as" and "AS" are the same keyword).
SELECT : S E L E C T ;
UNION : U N I O N ;
FROM : F R O M ;
AS : A S ;
ON : O N ;
AND : A N D ;
LEFT : L E F T ;
RIGHT : R I G H T ;
INNER : I N N E R ;
OUTER : O U T E R ;
JOIN : J O I N ;
FULL : F U L L ;

WORD : [\p{L}_] [\p{L}\p{N}_]* ;

WHITESPACE : [ \t\r\n]+ -> skip ;

QUOTE : '"' | '\'' ;

COMMA : ',' ;
EQ : '=' ;
LPAREN : '(' ;
RPAREN : ')' ;
LBRACKET : '[' ;
RBRACKET : ']' ;

BRACKETED_STRING : LBRACKET ~[\]]* RBRACKET ;

QUOTED_STRING : QUOTE ~["']* QUOTE ;

fragment A : [aA] ;
fragment C : [cC] ;
fragment D : [dD] ;
fragment E : [eE] ;
fragment F : [fF] ;
fragment G : [gG] ;
fragment H : [hH] ;
fragment I : [iI] ;
fragment J : [jJ] ;
fragment L : [lL] ;
fragment M : [mM] ;
fragment N : [nN] ;
fragment O : [oO] ;
fragment R : [rR] ;
fragment S : [sS] ;
fragment T : [tT] ;
fragment U : [uU] ;
