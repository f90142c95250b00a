/*
 * Defines the Irony grammar of a case-insensitive C-like expression language and maps rules onto
 * AST node types, so parsing directly yields an evaluable tree. A program is a series of
 * expressions separated by line breaks. Expressions cover arithmetic, '.' as a binary operator,
 * comparisons, logical operators, assignment, function calls, and array literals, indexing,
 * appending and item assignment. Precedence and associativity are declared apart from the rules,
 * and helper non-terminals are marked transient so they leave no nodes of their own.
 */
using JalviNex.Core;
using Irony.Ast;
using Irony.Parsing;
using System;

#pragma warning disable 659 // GetHashCode defined in Irony.
namespace JalviNex.ScriptingEngines.CLike
{
    /// <summary>
    /// A simple scripting language inspired by C.
    /// </summary>
    internal class Grammar : Irony.Parsing.Grammar
    {
        /// <summary>
        /// Builds string literal nodes by hand: it creates a StringAst, initialises it from the
        /// parse node and attaches it. The literal's AstConfig uses this creator in place of a node
        /// type.
        /// </summary>
        private static AstNodeCreator _StringLiteralCreator =
            (c, e) =>
            {
                var ast = new StringAst();
                ast.Init(c, e);
                e.AstNode = ast;
            };

        /// <summary>
        /// With caseSensitive set to false, keywords such as true and false match in any letter
        /// case.
        /// </summary>
        public Grammar() :
            base(caseSensitive: false)
        {
            // 1.Declare terminals
            var number = new NumberLiteral("Number", NumberOptions.Default, typeof(NumberAst));
            // Literals without a fraction are also read as double, so a literal such as 3 becomes
            // a double rather than an integer type.
            number.DefaultIntTypes = new[] { TypeCode.Double }; // Only Doubles.
            var integer = new NumberLiteral("IntegerNumber", NumberOptions.IntOnly, typeof(NumberAst));
            integer.DefaultIntTypes = new[] { TypeCode.UInt32 };
            var identifier = new IdentifierTerminal("Identifier") { AstConfig = { NodeType = typeof(IdentifierAst) } };
            // String literals are delimited by single quotes, e.g. 'abc'.
            var stringLiteral = new StringLiteral("StringLiteral", "'") { AstConfig = { NodeCreator = _StringLiteralCreator } };

            // 2. Declare non-terminals.
            var expr = new NonTerminal("Expr");
            var term = new NonTerminal("Term");
            var parExpr = new NonTerminal("ParExpr");
            var binExpr = new NonTerminal("BinExpr", typeof(BinExprAst));
            var unExpr = new NonTerminal("UnExpr", typeof(UnExprAst));
            var arrCreation = new NonTerminal("ArrayCreation") { };
            var arrCreationItems = new NonTerminal("ArrayCreationItems", typeof(ArrayCreationAst));
            var arrAccess = new NonTerminal("ArrayAccess", typeof(ArrayAccessAst));
            var arrAppend = new NonTerminal("AppendArray", typeof(AppendArrayAst));
            var arrSetItem = new NonTerminal("SetArrayItem", typeof(SetArrayItemAst));
            var unCond = new NonTerminal("UnCond", typeof(UnCondAst));
            var binCond = new NonTerminal("BinCond", typeof(BinCondAst));
            var compExpr = new NonTerminal("CompExpr", typeof(CompExprAst));
            var argList = new NonTerminal("ArgList", typeof(ArgListAst));
            var funcCall = new NonTerminal("FunctionCall", typeof(FunctionCallAst));
            var binOp = new NonTerminal("BinOp");
            var unOp = new NonTerminal("UnOp");
            var binCondOp = new NonTerminal("BinCondOp");
            var unCondOp = new NonTerminal("UnCondOp");
            var compOp = new NonTerminal("CompOp");
            var boolean = new NonTerminal("Bool", typeof(BoolAst));
            var assignmentStmt = new NonTerminal("AssignmentStmt", typeof(AssignmentStmtAst));
            var programStmt = new NonTerminal("Program", typeof(ProgramAst));

            // 3. BNF rules.
            expr.Rule = term | binExpr | unExpr | funcCall | assignmentStmt | unCond | binCond | compExpr | arrCreation | arrAppend | arrSetItem;
            // Array access is a term, so indexing binds as tightly as any other operand.
            term.Rule = parExpr | number | boolean | identifier | stringLiteral | arrAccess;
            parExpr.Rule = "(" + expr + ")";

            binExpr.Rule = expr + binOp + expr;
            // Unary signs apply only to a term, so '-a*b' negates 'a' alone, while '-(a*b)' needs
            // parentheses.
            unExpr.Rule = unOp + term;

            arrCreation.Rule = "[" + arrCreationItems + "]";
            // MakeStarRule allows zero items, so '[]' creates an empty array; items are separated
            // by commas.
            arrCreationItems.Rule = MakeStarRule(arrCreationItems, ToTerm(","), expr);
            arrAccess.Rule = identifier + "[" + expr + "]";
            // 'arr[] = x' appends, and the brackets and '=' are punctuation that drop out of the
            // node's children.
            arrAppend.Rule = identifier + "[" + "]" + "=" + expr;
            // Item assignment reuses the access rule, so its left side is a whole ArrayAccessAst
            // node.
            arrSetItem.Rule = arrAccess + "=" + expr;

            unCond.Rule = unCondOp + expr;
            binCond.Rule = expr + binCondOp + expr;
            compExpr.Rule = expr + compOp + expr;

            argList.Rule = MakeStarRule(argList, ToTerm(","), expr);
            funcCall.Rule = identifier + "(" + argList + ")";

            binOp.Rule = ToTerm("*") | "/" | "%" | "+" | "-" | ".";
            unOp.Rule = ToTerm("+") | "-";
            unCondOp.Rule = ToTerm("!");

            binCondOp.Rule = ToTerm("&&") | "||";
            compOp.Rule = ToTerm("==") | "!=" | "<" | "<=" | ">" | ">=";

            boolean.Rule = ToTerm("true") | "false";

            assignmentStmt.Rule = identifier + "=" + expr;
            // A program is zero or more expressions separated by one or more line breaks, so empty
            // input parses to an empty program.
            programStmt.Rule = MakeStarRule(programStmt, NewLinePlus, expr);

            // 4. Operators precedence.
            base.RegisterOperators(60, Associativity.Right, "!", "-", "+");

            // Higher numbers bind tighter, with '!' and the signs at 60 binding tightest. For
            // example, 'a || b && c == d + e * f' groups as a || (b && (c == (d + (e * f)))).
            base.RegisterOperators(50, Associativity.Left, "*", "/", "%");
            base.RegisterOperators(40, Associativity.Left, "+", "-", ".");
            base.RegisterOperators(30, Associativity.Left, "<", "<=", ">", ">=");
            base.RegisterOperators(20, Associativity.Left, "==", "!=");

            base.RegisterOperators(10, Associativity.Left, "&&");
            base.RegisterOperators(00, Associativity.Left, "||");

            // 5. Punctuation and transient terms.
            base.MarkPunctuation("(", ")", "[", "]", "=", ",");
            base.RegisterBracePair("(", ")");
            base.RegisterBracePair("[", "]");

            // Each transient node is replaced by its single child after punctuation is removed. As
            // a result, parentheses and operator wrappers add no levels, and arrCreation collapses
            // to its ArrayCreationAst.
            base.MarkTransient(expr, term, parExpr, binOp, unOp, binCondOp, unCondOp, compOp, arrCreation);

            // 6. Other grammar settings.
            base.LanguageFlags = LanguageFlags.CreateAst;

            // 7. Set root.
            base.Root = programStmt;
        }

        /// <summary>
        /// Repeats the steps of _StringLiteralCreator as a named method.
        /// </summary>
        private static void StringLiteral_CreateAstNode(AstContext context, ParseTreeNode parseNode)
        {
            var ast = new StringAst();
            ast.Init(context, parseNode);
            parseNode.AstNode = ast;
        }
    }
}
