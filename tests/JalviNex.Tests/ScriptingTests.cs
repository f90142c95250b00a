/*
 * Exercises the scripting engines through the blocks that use them. It covers Script code in the
 * default engine and in Ruby, the messages of faulty scripts, math blocks that evaluate
 * expressions and store results, and function definition, call and return blocks, including nested
 * and recursive calls. Programs are built on the first board with project.Put, run with RunToEnd,
 * and their variables are read back with project.Value. The expected types show that the default
 * engine's own arithmetic yields doubles, while integer math blocks yield long values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalviNex.Core;
using JalviNex.Core.Blocks;
using JalviNex.Core.Blocks.Basic;
using JalviNex.Core.Blocks.Ways;
using JalviNex.Core.Utilities;
using Xunit;

namespace JalviNex.Tests
{
    public class ScriptingTests
    {
        [Fact]
        public void ScriptBlockRunsCLikeCode()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            // a is 7 % 4 = 3, times 3 is 9, minus 8 / 4 = 2, giving 7, and '.' joins strings, so s
            // is n=7; arr[] appends a, giving [1, 2, 7], then arr[0] becomes 7 + 1, giving [8, 2,
            // 7] of length 3.
            project.Put<Script>(0, 1, b => b.Code = string.Join("\n",
                "a = 7 % 4 * (2 + 1) - 8 / 4",
                "s = 'n=' . a",
                "c = a >= 7 && !(a == 3) || 0",
                "arr = [1, 2]",
                "arr[] = a",
                "arr[0] = arr[2] + 1",
                "len = ArrayLength(arr)",
                "text = ArrayToString(arr) . ' ' . StringLength(s)",
                "m = Max(Sqrt(16), Abs(-3)) + Floor(PI) + Log(E)",
                "g = !(len > 5 && arr[5]) && (len < 5 || arr[5])",
                "t = true",
                "f = !FALSE",
                "i = ToInteger(7 / 2) . ToInteger(2.5)"));
            project.Put<Finish>(0, 2);

            // m is Max(4, 3) + 3 + 1 = 8. In g, arr[5] would be out of range, so the true result
            // shows && and || stop early. The "42" for i shows halves round to even: 3.5 becomes 4
            // and 2.5 becomes 2.
            Assert.Null(project.RunToEnd());
            Assert.Equal(7.0, project.Value("a"));
            Assert.Equal("n=7", project.Value("s"));
            Assert.Equal(true, project.Value("c"));
            Assert.Equal(3, project.Value("len"));
            Assert.Equal("[8, 2, 7] 3", project.Value("text"));
            Assert.Equal(8.0, project.Value("m"));
            Assert.Equal(true, project.Value("g"));
            Assert.Equal(true, project.Value("t"));
            Assert.Equal(true, project.Value("f"));
            Assert.Equal("42", project.Value("i"));
        }

        [Theory]
        [InlineData("undefined + 1", "'undefined' does not exist")]
        [InlineData("1 +", "cannot be parsed")]
        [InlineData("PI = 3", "read-only")]
        [InlineData("a = [1]\na[1]", "out of the range")]
        [InlineData("a = [1]\na[-1]", "not a valid index")]
        [InlineData("b = 1\nb[0]", "not an array")]
        [InlineData("f(1)", "defined by the user")]
        [InlineData("nothing(1)", "'nothing' does not exist")]
        [InlineData("StringLength(1, 2)", "number of arguments")]
        public void FaultyScriptsThrowScriptException(string code, string message)
        {
            var project = App.NewProject();
            project.Put<FunctionDefinition>(5, 5, b => b.Name = "f");
            // Prepare runs before Evaluate so the engine has seen the definition of f, whose call
            // gets a different message from the unknown nothing; index -1 is refused rather than
            // counted from the end.
            project.ScriptingEngine.Prepare();
            Assert.Contains(message, Assert.ThrowsAny<ScriptException>(() => project.ScriptingEngine.Evaluate(code)).Message);
        }

        [Fact]
        public void MathBlocksStoreTheirResults()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            project.Put<Script>(0, 1, b => b.Code = "a = 7\nb = 2\nr = 2.5");
            // y is the next free row; each Binary or Unary call places its block one row lower, so
            // Start to Finish forms a straight column.
            var y = 2;
            void Binary<T>(string store, string right = "b") where T : BaseBinaryMathBlock =>
                project.Put<T>(0, y++, m => { m.LeftExpression = "a"; m.RightExpression = right; m.StoreVariable = store; });
            void Unary<T>(string store, string expression = "a") where T : BaseUnaryMathBlock =>
                project.Put<T>(0, y++, m => { m.Expression = expression; m.StoreVariable = store; });
            Binary<Add>("add");
            Binary<Add>("addReal", "r");
            Binary<Subtract>("sub");
            Binary<Multiply>("mul");
            Binary<Divide>("div");
            Binary<Divide>("divReal", "r");
            Unary<Increment>("inc");
            Unary<Decrement>("dec");
            Unary<Negate>("neg");
            Unary<LogicalNegate>("not", "0");
            project.Put<Finish>(0, y);

            Assert.Null(project.RunToEnd());
            // With a = 7, b = 2 and r = 2.5, the expected results are 9L, 9.5, 5L, 14L, 3L from
            // truncating integer division, 2.8, 8L, 6L, -7.0 as a double, and true for the
            // negation of 0.
            Assert.Equal(new object[] { 9L, 9.5, 5L, 14L, 3L, 2.8, 8L, 6L, -7.0, true },
                new[] { "add", "addReal", "sub", "mul", "div", "divReal", "inc", "dec", "neg", "not" }.Select(project.Value));
        }

        [Fact]
        public void MathBlocksReportWrongOperands()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            var block = project.Put<Increment>(0, 1, b => b.Expression = "1.5");
            // The block first fails for lacking a variable to store into; once one is set, the 1.5
            // operand is refused because only integers are taken.
            Assert.Contains("store the result", project.RunToEnd().Message);
            block.StoreVariable = "x";
            Assert.Contains("integers", project.RunToEnd().Message);
        }

        /// <summary>
        /// main: r = outer(4); n = StringLength('abcd'); f = fact(5).
        /// outer(a) returns twice(a) + 1, twice(b) returns b * 2, fact(n) calls itself.
        /// </summary>
        [Fact]
        public void FunctionsCallFunctionsAndReturn()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            // outer(4) calls twice(4), which gives 8, and returns 9; fact(5) recurses down to n <=
            // 1 and multiplies back up to 120.
            project.Put<FunctionCall>(0, 1, b => { b.Name = "outer"; b.Parameters = new[] { "4" }; b.ReturnVariable = "r"; });
            project.Put<FunctionCall>(0, 2, b => { b.Name = "StringLength"; b.Parameters = new[] { "'abcd'" }; b.ReturnVariable = "n"; });
            project.Put<FunctionCall>(0, 3, b => { b.Name = "fact"; b.Parameters = new[] { "5" }; b.ReturnVariable = "f"; });
            project.Put<Finish>(0, 4);

            project.Put<FunctionDefinition>(2, 0, b => { b.Name = "outer"; b.Parameters = new[] { "a" }; });
            project.Put<FunctionCall>(2, 1, b => { b.Name = "twice"; b.Parameters = new[] { "a" }; b.ReturnVariable = "t"; });
            project.Put<FunctionReturn>(2, 2, b => b.ReturnExpression = "t + 1");

            project.Put<FunctionDefinition>(4, 0, b => { b.Name = "twice"; b.Parameters = new[] { "b" }; });
            project.Put<FunctionReturn>(4, 1, b => b.ReturnExpression = "b * 2");

            project.Put<FunctionDefinition>(7, 0, b => { b.Name = "fact"; b.Parameters = new[] { "n" }; });
            // True goes left to return 1, false goes right to the recursive call with n - 1.
            project.Put<Condition>(7, 1, b => b.Expression = "n <= 1");
            project.Put<BottomRightTurn>(6, 1);
            project.Put<FunctionReturn>(6, 2, b => b.ReturnExpression = "1");
            project.Put<BottomLeftTurn>(8, 1);
            project.Put<FunctionCall>(8, 2, b => { b.Name = "fact"; b.Parameters = new[] { "n - 1" }; b.ReturnVariable = "m"; });
            project.Put<FunctionReturn>(8, 3, b => b.ReturnExpression = "n * m");

            Assert.Null(project.RunToEnd());
            // r and f come from the default engine's arithmetic as doubles, while the built-in
            // StringLength gives the int 4.
            Assert.Equal(9.0, project.Value("r"));
            Assert.Equal(4, project.Value("n"));
            Assert.Equal(120.0, project.Value("f"));
            // The parameter a of outer is gone after its call, and the call stack is back to a
            // single entry.
            Assert.Null(project.ScriptingEngine.GetVariable("a"));
            Assert.Single(project.Runner.CallStack);
        }

        [Fact]
        public void FunctionCallChecksItsFunction()
        {
            var project = App.NewProject();
            project.Put<Start>(0, 0);
            // The same call is run three times: first g is undefined, then the one-parameter
            // definition refuses no arguments, then the argument expression itself fails.
            var call = project.Put<FunctionCall>(0, 1, b => b.Name = "g");
            Assert.Contains("'g'", project.RunToEnd().Message);

            project.Put<FunctionDefinition>(3, 0, b => { b.Name = "g"; b.Parameters = new[] { "p" }; });
            Assert.Contains("number of arguments", project.RunToEnd().Message);

            call.Parameters = new[] { "undefined" };
            Assert.Contains("undefined", project.RunToEnd().Message);
        }

        [Fact]
        public void RubyScriptsConditionsAndBuiltIns()
        {
            var project = App.NewProject("Ruby");
            project.Put<Start>(1, 0);
            // Ruby scripts reach built-ins through BuiltIns; n is StringLength('abc') = 3 plus
            // Floor(PI) = 3, a double 6.0.
            project.Put<Script>(1, 1, b => b.Code = "x = 7\ny = 'ab' + 'c'; n = BuiltIns.StringLength(y) + BuiltIns.Floor(PI); m = BuiltIns.StringLength('abcde')");
            project.Put<Condition>(1, 2, b => b.Expression = "x > 6");
            project.Put<BottomRightTurn>(0, 2);
            project.Put<FunctionCall>(0, 3, b => { b.Name = "dbl"; b.Parameters = new[] { "21" }; b.ReturnVariable = "d"; });
            project.Put<Finish>(0, 4);
            project.Put<FunctionDefinition>(3, 0, b => { b.Name = "dbl"; b.Parameters = new[] { "n" }; });
            project.Put<FunctionReturn>(3, 1, b => b.ReturnExpression = "n * 2");

            // x = 7 takes the Condition's true side, left to column 0, where dbl(21) returns 42; n
            // still reads 6.0 afterwards, so the parameter n of dbl did not overwrite it.
            Assert.Null(project.RunToEnd());
            Assert.Equal(7, project.Value("x"));
            Assert.Equal("abc", project.Value("y"));
            Assert.Equal(6.0, project.Value("n"));
            Assert.Equal(5, project.Value("m"));
            Assert.Equal(42, project.Value("d"));
        }
    }
}
