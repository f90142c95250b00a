// Stand-in for IronRuby's parser: turns the Ruby subset into functions of the scope they run in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;

namespace IronRuby.Runtime
{
    internal sealed class Parser
    {
        /// <summary>
        /// Only numbers, single-quoted strings, identifiers and these operators are tokens, so
        /// double-quoted strings, symbols and # comments are syntax errors here, while IronRuby's
        /// parser accepts them as Ruby does.
        /// </summary>
        private static readonly Regex TokenRegex = new Regex(
            @"\G[ \t\r]*(?:(?<num>\d+(?:\.\d+)?)|(?<str>'[^']*')|(?<id>[A-Za-z_][A-Za-z0-9_]*)|(?<op>==|!=|<=|>=|[-+*/<>=().,;\n]))");

        /// <summary>
        /// One binder for each method name and argument count, shared by every call site, as a
        /// DLR language shares its binders, so a rule bound at one call serves the later ones.
        /// </summary>
        private static readonly ConcurrentDictionary<string, InvokeMember> Binders = new ConcurrentDictionary<string, InvokeMember>();

        private readonly RubyContext Context;
        private readonly List<string> Tokens = new List<string>();
        private int Position;

        public Parser(RubyContext context, string code)
        {
            Context = context;
            var index = 0;
            code = code ?? string.Empty;
            while (index < code.Length)
            {
                var match = TokenRegex.Match(code, index);
                if (!match.Success || match.Length == 0)
                {
                    if (code.Substring(index).Trim().Length == 0)
                        break;
                    throw new SyntaxErrorException("syntax error, unexpected '" + code[index] + "'");
                }
                Tokens.Add(match.Value.TrimStart(' ', '\t', '\r'));
                index += match.Length;
            }
        }

        private string Peek => Position < Tokens.Count ? Tokens[Position] : null;

        private bool Accept(string token)
        {
            if (Peek != token)
                return false;
            Position++;
            return true;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
                throw new SyntaxErrorException("syntax error, expected '" + token + "' but found " + (Peek == null ? "end of input" : "'" + Peek + "'"));
        }

        private static bool IsIdentifier(string token) => token != null && (char.IsLetter(token[0]) || token[0] == '_');

        /// <summary>
        /// Statements run in order and the last one gives the result; an empty program gives nil.
        /// </summary>
        public Func<Scope, object> ParseProgram()
        {
            var statements = new List<Func<Scope, object>>();
            while (Peek != null)
            {
                if (Accept("\n") || Accept(";"))
                    continue;
                statements.Add(ParseStatement());
                if (Peek != null && !Accept("\n") && !Accept(";"))
                    throw new SyntaxErrorException("syntax error, unexpected '" + Peek + "'");
            }
            return scope =>
            {
                object result = null;
                foreach (var statement in statements)
                    result = statement(scope);
                return result;
            };
        }

        private Func<Scope, object> ParseStatement()
        {
            if (IsIdentifier(Peek) && Position + 1 < Tokens.Count && Tokens[Position + 1] == "=")
            {
                var name = Tokens[Position];
                Position += 2;
                var value = ParseStatement();
                return scope =>
                {
                    var result = value(scope);
                    Context.ScopeSetVariable(scope, name, result);
                    return result;
                };
            }
            return ParseComparison();
        }

        private Func<Scope, object> ParseComparison()
        {
            return ParseBinary(() => ParseBinary(ParseAdditive, "<=", ">=", "<", ">"), "==", "!=");
        }

        private Func<Scope, object> ParseBinary(Func<Func<Scope, object>> operand, params string[] operators)
        {
            var left = operand();
            while (operators.Contains(Peek))
            {
                var op = Tokens[Position++];
                var l = left;
                var right = operand();
                left = scope => Operations.Binary(op, l(scope), right(scope));
            }
            return left;
        }

        private Func<Scope, object> ParseAdditive()
        {
            return ParseBinary(() => ParseBinary(ParseUnary, "*", "/"), "+", "-");
        }

        private Func<Scope, object> ParseUnary()
        {
            if (Accept("-"))
            {
                var operand = ParseUnary();
                return scope => Operations.Binary("-", 0, operand(scope));
            }
            return ParsePostfix(ParsePrimary());
        }

        private Func<Scope, object> ParsePrimary()
        {
            var token = Peek ?? throw new SyntaxErrorException("syntax error, unexpected end of input");
            Position++;
            if (char.IsDigit(token[0]))
            {
                object number = token.Contains(".")
                    ? double.Parse(token, CultureInfo.InvariantCulture)
                    : int.TryParse(token, NumberStyles.None, CultureInfo.InvariantCulture, out var i) ? i : (object)long.Parse(token, CultureInfo.InvariantCulture);
                return scope => number;
            }
            if (token[0] == '\'')
            {
                // Backslash escapes are left as typed, while Ruby's single-quoted strings turn an
                // escaped quote or backslash into the bare character.
                var text = token.Substring(1, token.Length - 2);
                return scope => text;
            }
            if (token == "(")
            {
                var inner = ParseStatement();
                Expect(")");
                return inner;
            }
            if (!IsIdentifier(token))
                throw new SyntaxErrorException("syntax error, unexpected '" + token + "'");
            switch (token)
            {
                case "true": return scope => true;
                case "false": return scope => false;
                case "nil": return scope => null;
                default: return scope => Context.GetVariable(scope, token);
            }
        }

        /// <summary>
        /// Receiver.Name(args) goes through the DLR's InvokeMember binding of the receiver, with the
        /// shared binder of that name and argument count.
        /// </summary>
        private Func<Scope, object> ParsePostfix(Func<Scope, object> receiver)
        {
            while (Accept("."))
            {
                var name = Peek;
                if (!IsIdentifier(name))
                    throw new SyntaxErrorException("syntax error, expected a method name after '.'");
                Position++;
                var args = new List<Func<Scope, object>>();
                // Arguments are read only inside parentheses, so a call written without them, such
                // as a.b 1, is a syntax error here, while Ruby accepts it.
                if (Accept("("))
                {
                    if (!Accept(")"))
                    {
                        do { args.Add(ParseStatement()); } while (Accept(","));
                        Expect(")");
                    }
                }
                var target = receiver;
                receiver = scope =>
                {
                    var values = new[] { target(scope) }.Concat(args.Select(a => a(scope))).Select(v => Expression.Constant(v, typeof(object)));
                    var binder = Binders.GetOrAdd(name + "/" + args.Count, _ => new InvokeMember(name, new CallInfo(args.Count)));
                    return Expression.Lambda<Func<object>>(Expression.Dynamic(binder, typeof(object), values)).Compile()();
                };
            }
            return receiver;
        }

        private sealed class InvokeMember : InvokeMemberBinder
        {
            public InvokeMember(string name, CallInfo callInfo) : base(name, false, callInfo) { }

            public override DynamicMetaObject FallbackInvokeMember(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion)
            {
                return errorSuggestion ?? new DynamicMetaObject(
                    Expression.Throw(Expression.Constant(new MissingMethodException("undefined method '" + Name + "'")), typeof(object)),
                    target.Value == null ? BindingRestrictions.GetInstanceRestriction(target.Expression, null)
                        : BindingRestrictions.GetTypeRestriction(target.Expression, target.LimitType));
            }

            public override DynamicMetaObject FallbackInvoke(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion)
            {
                return FallbackInvokeMember(target, args, errorSuggestion);
            }
        }
    }

    /// <summary>
    /// Ruby's operators on the values of the subset: integers stay integers (division floors),
    /// a float on either side gives a float, + joins two strings.
    /// </summary>
    internal static class Operations
    {
        public static object Binary(string op, object left, object right)
        {
            if (op == "==")
                return AreEqual(left, right);
            if (op == "!=")
                return !AreEqual(left, right);
            if (left is string text && op == "+")
                return right is string other ? text + other : throw new InvalidOperationException("no implicit conversion into String");
            // Only + on two strings is handled above, so string comparison with < or > and string
            // repetition with *, which Ruby supports, reach this check and throw.
            if (!IsNumber(left) || !IsNumber(right))
                throw new MissingMethodException("undefined method '" + op + "' for " + (left ?? "nil") + " with " + (right ?? "nil"));
            if (left is double || right is double)
            {
                double a = Convert.ToDouble(left), b = Convert.ToDouble(right);
                switch (op)
                {
                    case "+": return a + b;
                    case "-": return a - b;
                    case "*": return a * b;
                    case "/": return a / b;
                    default: return Compare(op, a.CompareTo(b));
                }
            }
            long x = Convert.ToInt64(left), y = Convert.ToInt64(right);
            switch (op)
            {
                case "+": return Narrow(x + y);
                case "-": return Narrow(x - y);
                case "*": return Narrow(x * y);
                case "/":
                    if (y == 0)
                        throw new DivideByZeroException("divided by 0");
                    return Narrow(x / y - ((x % y != 0 && (x < 0) != (y < 0)) ? 1 : 0));
                default: return Compare(op, x.CompareTo(y));
            }
        }

        private static bool IsNumber(object value) => value is int || value is long || value is double;

        private static bool AreEqual(object left, object right)
        {
            return IsNumber(left) && IsNumber(right) ? Convert.ToDouble(left) == Convert.ToDouble(right) : Equals(left, right);
        }

        private static bool Compare(string op, int comparison)
        {
            switch (op)
            {
                case "<": return comparison < 0;
                case "<=": return comparison <= 0;
                case ">": return comparison > 0;
                default: return comparison >= 0;
            }
        }

        /// <summary>
        /// A result outside the range of int comes back as a long, while IronRuby promotes an
        /// overflowing integer to its big integer type.
        /// </summary>
        private static object Narrow(long value) => value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
    }
}
