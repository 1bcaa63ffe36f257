grammar Expr;

// A formula: comparisons bind loosest, then + - &, then * /, then ^, then a leading sign.
expr : comparisonExpr EOF ;

comparisonExpr : comparisonTerm ( comparisonOperatorTerm )* ;

comparisonTerm : numericExpr ;

comparisonOperatorTerm : comparisonOp comparisonTerm ;

numericExpr : term ( plusTerm | minusTerm | stringConcatTerm )* ;

term : factor ( timesFactor | divFactor )* ;

plusTerm : PLUS term ;

minusTerm : MINUS term ;

stringConcatTerm : AMPERSAND term ;

factor : phrase ( exponentFactor )* ;

timesFactor : TIMES factor ;

divFactor : DIV factor ;

exponentFactor : POW phrase ;

phrase
    : potentiallyNumericExpr
    | quotedString
    ;

potentiallyNumericExpr
    : potentiallyNumericTermWithSign
    | potentiallyNumericTerm
    ;

potentiallyNumericTermWithSign : ( PLUS | MINUS ) potentiallyNumericTerm ;

potentiallyNumericTerm
    : groupedNumericExpr
    | number
    | colReference
    | function
    | parameterPlaceholder
    ;

groupedNumericExpr : LPAREN comparisonExpr RPAREN ;

number : NUMBER ;

colReference : COLUMN_REFERENCE ;

function : WORD LPAREN parameterList? RPAREN ;

parameterList : parameter ( COMMA parameter )* ;

parameter : comparisonExpr ;

parameterPlaceholder : PARAMETER_PLACEHOLDER ;

comparisonOp : EQ | EQEQ | NEQ | NEQ2 | LT | LTE | LTE2 | GT | GTE | GTE2 ;

quotedString : QUOTED_STRING ;

PLUS : '+' ;
MINUS : '-' ;
TIMES : '*' ;
DIV : '/' ;
POW : '^' ;
AMPERSAND : '&' ;
LPAREN : '(' ;
RPAREN : ')' ;
COMMA : ',' ;

EQ : '=' ;
EQEQ : '==' ;
NEQ : '!=' ;
NEQ2 : '<>' ;
LT : '<' ;
LTE : '<=' ;
LTE2 : '=<' ;
GT : '>' ;
GTE : '>=' ;
GTE2 : '=>' ;

NUMBER
    : [0-9]+ ( '.' [0-9]* )?
    | '.' [0-9]+
    ;

WORD : [a-zA-Z_] [a-zA-Z_0-9]* ;

// [column name]: the brackets are part of the token, so its span covers the whole reference.
COLUMN_REFERENCE : '[' ~[\]]* ']' ;

// {name}: a global variable.
PARAMETER_PLACEHOLDER : '{' ~[}]* '}' ;

QUOTED_STRING : '"' ~'"'* '"' ;

WHITESPACE : [ \t\r\n]+ -> skip ;
