/*
 * Integer codes naming each kind of token: keywords with the TK_ prefix, punctuation and
 * operators, literals, whitespace, identifiers and escapes. Since they are compile-time constants,
 * a token's kind is matched by number rather than by its text.
 */
namespace reform.parser {   
	
	public class ReformTokenTypes
	{
		public const int EOF = 1;
		/// <summary>
		/// No constant here takes the value 2, so the codes start at 1 with a gap before 3.
		/// </summary>
		public const int NULL_TREE_LOOKAHEAD = 3;
		/// <summary>
		/// Keywords fill the unbroken range 4 through 27, one code apiece.
		/// </summary>
		public const int TK_self = 4;
		public const int TK_print = 5;
		public const int TK_create = 6;
		public const int TK_destroy = 7;
		public const int TK_link = 8;
		public const int TK_unlink = 9;
		public const int TK_listen = 10;
		public const int TK_deafen = 11;
		public const int TK_open = 12;
		public const int TK_close = 13;
		public const int TK_sources = 14;
		public const int TK_source = 15;
		public const int TK_formats = 16;
		public const int TK_format = 17;
		public const int TK_channels = 18;
		public const int TK_channel = 19;
		public const int TK_in = 20;
		public const int TK_out = 21;
		public const int TK_inout = 22;
		public const int TK_if = 23;
		public const int TK_else = 24;
		public const int TK_while = 25;
		public const int TK_begin = 26;
		public const int TK_end = 27;
		public const int DOT = 28;
		public const int COMMA = 29;
		public const int LBRACKET = 30;
		public const int RBRACKET = 31;
		public const int LBRACE = 32;
		public const int RBRACE = 33;
		public const int LPAREN = 34;
		public const int RPAREN = 35;
		public const int ASSIGN = 36;
		public const int PLUS = 37;
		public const int MINUS = 38;
		public const int STAR = 39;
		public const int SLASH = 40;
		/// <summary>
		/// LINK (41) is a separate code from the keyword TK_link (8).
		/// </summary>
		public const int LINK = 41;
		public const int CHAR_LITERAL = 42;
		public const int STRING_LITERAL = 43;
		public const int INT = 44;
		public const int WS = 45;
		public const int ID = 46;
		public const int ESC = 47;
	}
	
}
