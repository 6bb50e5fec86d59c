/*
 * Turns a TextReader into the tokens of ReformTokenTypes, one for each nextToken call, keeping no
 * state but the reader. Keywords come from the TK_ fields of ReformTokenTypes, collected once by
 * the static constructor. Operators come from a table of single characters. nextToken skips
 * whitespace and then tests the next character in a fixed order: end of input, "->", a symbol, a
 * quote, a digit, then a letter or underscore. Any other character throws.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using antlr;

namespace reform.parser {

	/// <summary>Splits a line of the command language into the tokens of ReformTokenTypes.</summary>
	public class ReformLexer : TokenStream
	{
		/// <summary>
		/// Maps a keyword to its token type, with text matched case-sensitively; it is filled only
		/// by the static constructor.
		/// </summary>
		protected static readonly Dictionary<string, int> keywords_ = new Dictionary<string, int>();
		/// <summary>
		/// '-' lands here only when the next character is not '&gt;', because nextToken tests for
		/// "-&gt;" first.
		/// </summary>
		protected static readonly Dictionary<char, int> symbols_ = new Dictionary<char, int>() {
			{ '.', ReformTokenTypes.DOT }, { ',', ReformTokenTypes.COMMA },
			{ '[', ReformTokenTypes.LBRACKET }, { ']', ReformTokenTypes.RBRACKET },
			{ '{', ReformTokenTypes.LBRACE }, { '}', ReformTokenTypes.RBRACE },
			{ '(', ReformTokenTypes.LPAREN }, { ')', ReformTokenTypes.RPAREN },
			{ '=', ReformTokenTypes.ASSIGN }, { '+', ReformTokenTypes.PLUS },
			{ '-', ReformTokenTypes.MINUS }, { '*', ReformTokenTypes.STAR },
			{ '/', ReformTokenTypes.SLASH }
		};

		protected TextReader input_;

		static ReformLexer()
		{
			// every TK_name constant is the keyword "name"
			foreach (FieldInfo field in typeof(ReformTokenTypes).GetFields())
			{
				// A field named TK_x adds the keyword "x"; fields without the prefix, such as ID
				// or EOF, are skipped, and GetValue(null) needs the TK_ fields to be static ints.
				if (field.Name.StartsWith("TK_"))
					keywords_.Add(field.Name.Substring(3), (int) field.GetValue(null));
			}
		}

		public ReformLexer(TextReader input)
		{
			input_ = input;
		}

		public void resetState(TextReader input)
		{
			input_ = input;
		}

		public IToken nextToken()
		{
			while (PeekIs(Char.IsWhiteSpace))
				input_.Read();

			int c = input_.Read();
			// Every call after the end returns a fresh EOF token, so lookahead past the end keeps
			// getting EOF; its text is what "unexpected token: <EOF>" prints.
			if (c == -1)
				return new Token(ReformTokenTypes.EOF, "<EOF>");

			char ch = (char) c;
			StringBuilder text = new StringBuilder().Append(ch);
			// This must come before the symbol table: '>' is not in it, so "->" read as '-' then
			// '>' would throw.
			if (ch == '-' && input_.Peek() == '>')
			{
				text.Append((char) input_.Read());
				return new Token(ReformTokenTypes.LINK, text.ToString());
			}
			if (symbols_.ContainsKey(ch))
				return new Token(symbols_[ch], text.ToString());
			if (ch == '"' || ch == '\'')
			{
				// The token text keeps both quotes, so "\"two words\"" lexes with the quotes in
				// it; a quoted char literal may hold any number of characters.
				ReadLiteral(ch, text);
				return new Token(ch == '"' ? ReformTokenTypes.STRING_LITERAL : ReformTokenTypes.CHAR_LITERAL, text.ToString());
			}
			// Only unsigned runs of digits: "-5" lexes as MINUS then INT.
			if (Char.IsDigit(ch))
			{
				while (PeekIs(Char.IsDigit))
					text.Append((char) input_.Read());
				return new Token(ReformTokenTypes.INT, text.ToString());
			}
			if (Char.IsLetter(ch) || ch == '_')
			{
				while (PeekIs(next => Char.IsLetterOrDigit(next) || next == '_'))
					text.Append((char) input_.Read());
				int type;
				// The whole word is read before the lookup, so "printx" becomes an ID rather than
				// a keyword followed by "x".
				if (!keywords_.TryGetValue(text.ToString(), out type))
					type = ReformTokenTypes.ID;
				return new Token(type, text.ToString());
			}
			throw new Exception("unexpected char: '" + ch + "'");
		}

		protected bool PeekIs(Func<char, bool> test)
		{
			return input_.Peek() != -1 && test((char) input_.Peek());
		}

		/// <summary>Reads up to the closing quote, keeping quotes and backslash escapes in the text.</summary>
		protected void ReadLiteral(char quote, StringBuilder text)
		{
			int c;
			do
			{
				// The loop reads at least once, since the opening quote is already in the text.
				c = input_.Read();
				if (c == -1)
					throw new Exception("unterminated literal: " + text);
				text.Append((char) c);
				// The escaped character goes in unchecked, so \" does not end the literal; a
				// backslash at the very end leaves -1 for the next read, which throws.
				if (c == '\\' && input_.Peek() != -1)
					text.Append((char) input_.Read());
			} while (c != quote);
		}
	}

}
