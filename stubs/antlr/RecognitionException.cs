// Stand-in for the ANTLR 2 C# runtime: the errors a parser rule reports and recovers from.
using System;

namespace antlr
{
	public class RecognitionException : Exception
	{
		public RecognitionException(string message) : base(message)
		{ }
	}

	public class NoViableAltException : RecognitionException
	{
		public NoViableAltException(IToken token, string fileName)
			: base("unexpected token: " + token.getText())
		{ }
	}
}
