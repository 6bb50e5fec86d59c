// Stand-in for the ANTLR 2 C# runtime (namespaces antlr and antlr.collections.impl),
// which no package registry serves: only the members that reform's parser and lexer call.
namespace antlr
{
	public interface IToken
	{
		int Type { get; }
		string getText();
	}

	public class Token : IToken
	{
		public const int EOF_TYPE = 1;

		protected int type_;
		protected string text_;

		public Token(int type, string text)
		{
			type_ = type;
			text_ = text;
		}

		public int Type { get { return type_; } }
		public string getText() { return text_; }
	}

	public interface TokenStream
	{
		IToken nextToken();
	}
}
