namespace reform.parser
{
    public class ReformParserTokenTypes
    {
        public const int EOF = 1;
        public const int NULL_TREE_LOOKAHEAD = 3;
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
        public const int TK_formats = 0x10;
        public const int TK_format = 0x11;
        public const int TK_channels = 0x12;
        public const int TK_channel = 0x13;
        public const int TK_in = 20;
        public const int TK_out = 0x15;
        public const int TK_inout = 0x16;
        public const int TK_if = 0x17;
        public const int TK_else = 0x18;
        public const int TK_while = 0x19;
        public const int TK_begin = 0x1a;
        public const int TK_end = 0x1b;
        public const int DOT = 0x1c;
        public const int COMMA = 0x1d;
        public const int LBRACKET = 30;
        public const int RBRACKET = 0x1f;
        public const int LBRACE = 0x20;
        public const int RBRACE = 0x21;
        public const int LPAREN = 0x22;
        public const int RPAREN = 0x23;
        public const int ASSIGN = 0x24;
        public const int PLUS = 0x25;
        public const int MINUS = 0x26;
        public const int STAR = 0x27;
        public const int SLASH = 40;
        public const int LINK = 0x29;
        public const int CHAR_LITERAL = 0x2a;
        public const int STRING_LITERAL = 0x2b;
        public const int INT = 0x2c;
        public const int WS = 0x2d;
        public const int ID = 0x2e;
        public const int ESC = 0x2f;

        public ReformParserTokenTypes()
        {
        }
    }
}
