/*
 * Checks what single lines print: literals and undefined names, empty lists, blocks, if, while,
 * assignment, calls, and lexer errors, which end the line with "error: " and the lexer's message.
 */
using Xunit;

namespace reform.tests
{
	public class StatementTests : InterpreterTest
	{
		[Fact]
		public void PrintWritesLiteralsAndNamesUndefinedIdentifiers()
		{
			Assert.Equal("42\n", Run("print 42"));
			Assert.Equal("two words\n", Run("print \"two words\""));
			Assert.Equal("x\n", Run("print 'x'"));
			Assert.Equal("foo is undefined\n", Run("print foo"));
			// The literal keeps its backslash, so the output is a\"b.
			Assert.Equal("a\\\"b\n", Run("print \"a\\\"b\""));
			// A semicolon inside a string literal is printed as is.
			Assert.Equal("a;b\n", Run("print \"a;b\""));
			// An index that is an undefined name prints nothing.
			Assert.Equal("", Run("print source[x]"));
		}

		[Fact]
		public void EmptyListsSayTheyAreEmpty()
		{
			Assert.Equal("<No Sources>\n<No Formats>\n<No Channels>\n<No Sources>\n",
				Run("sources formats channels self.sources"));
		}

		[Fact]
		public void LanguageFormsRunAsTheParserActionsSay()
		{
			Assert.Equal("1\n2\n", Run("begin print 1 print 2 end"));
			// The expected outputs show "if" printing both branches and "while" running its body
			// once.
			Assert.Equal("a\nb\n", Run("if (1) print \"a\" else print \"b\""));
			Assert.Equal("1\n", Run("while (x) print 1"));
			Assert.Equal("", Run("x = 1 + 2 * 3"));
			Assert.Equal("function foo is undefined\n", Run("foo[1 2]"));
		}

		[Fact]
		public void CharactersThatStartNoTokenFailTheLine()
		{
			Assert.Equal("error: unexpected char: '#'", Run("print #"));
			// The message carries the literal read so far, opening quote included.
			Assert.Equal("error: unterminated literal: \"ab", Run("print \"ab"));
		}
	}
}
