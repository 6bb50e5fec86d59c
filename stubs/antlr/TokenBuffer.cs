// Stand-in for the ANTLR 2 C# runtime: the token lookahead buffer and the parser's input state.
using System.Collections.Generic;

namespace antlr
{
	public class TokenBuffer
	{
		protected TokenStream input_;
		protected List<IToken> tokens_ = new List<IToken>();
		protected int position_ = 0;

		public TokenBuffer(TokenStream input)
		{
			input_ = input;
		}

		public IToken LT(int i)
		{
			while (tokens_.Count < position_ + i)
			{
				tokens_.Add(input_.nextToken());
			}
			return tokens_[position_ + i - 1];
		}

		public int LA(int i) { return LT(i).Type; }
		public void consume() { position_++; }
		public int mark() { return position_; }
		public void rewind(int marker) { position_ = marker; }

		public void reset()
		{
			tokens_.Clear();
			position_ = 0;
		}
	}

	public class ParserSharedInputState
	{
		public TokenBuffer input;
		public int guessing = 0;
		public string filename = null;

		public ParserSharedInputState(TokenBuffer input)
		{
			this.input = input;
		}

		public void reset()
		{
			guessing = 0;
			input.reset();
		}
	}
}
