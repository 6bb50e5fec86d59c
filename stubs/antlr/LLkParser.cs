// Stand-in for the ANTLR 2 C# runtime: the base class of generated parsers.
using System;
using antlr.collections.impl;

namespace antlr
{
	public class LLkParser
	{
		protected string[] tokenNames;
		protected ParserSharedInputState inputState;

		public LLkParser(ParserSharedInputState state, int k)
		{
			inputState = state;
		}

		public LLkParser(TokenBuffer tokenBuf, int k) : this(new ParserSharedInputState(tokenBuf), k)
		{ }

		public LLkParser(TokenStream lexer, int k) : this(new TokenBuffer(lexer), k)
		{ }

		public int LA(int i) { return inputState.input.LA(i); }
		public IToken LT(int i) { return inputState.input.LT(i); }
		public void consume() { inputState.input.consume(); }
		public int mark() { return inputState.input.mark(); }
		public void rewind(int marker) { inputState.input.rewind(marker); }
		public string getFilename() { return inputState.filename; }
		public void resetState() { inputState.reset(); }

		public void match(int type)
		{
			if (LA(1) != type)
			{
				throw new RecognitionException("expecting " + tokenNames[type] + ", found '" + LT(1).getText() + "'");
			}
			consume();
		}

		public void reportError(RecognitionException ex)
		{
			Console.Error.WriteLine("syntax error: " + ex.Message);
		}

		/// <summary>Skips the token in error, then every token up to one that may follow the rule.</summary>
		public void recover(RecognitionException ex, BitSet tokenSet)
		{
			consume();
			while (LA(1) != Token.EOF_TYPE && !tokenSet.member(LA(1)))
			{
				consume();
			}
		}
	}
}
