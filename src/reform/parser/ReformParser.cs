/*
 * Parses command lines and carries out each command against the shared Reformer as it is
 * recognized: it lists, creates, listens, deafens, opens, closes, links and describes sources,
 * formats and channels. Rules pass values upward as tagged strings such as "ID;name" or "INT;5",
 * and builtin commands take a prefix string that decides where they act. With "self" a command
 * runs locally. With "channel" the whole current line is sent to the channel chosen by
 * channel_index. Set Writer and Line before parsing, since actions print to the writer and
 * forwarding reads the line. Actions run only when inputState.guessing is zero, so trial parses do
 * nothing.
 */
namespace reform.parser
{
    using System;
    using System.IO;
    using System.Text;
    using antlr;
    using antlr.collections.impl;
    using System.Collections;
    using System.Collections.Generic;

using global::reform.core;

/// <summary>
/// Parser with one token of lookahead by default. Where one token cannot pick an alternative, it
/// does a trial parse between mark() and rewind() with guessing raised, and catches the
/// RecognitionException that a failed trial throws.
/// </summary>
public class ReformParser : antlr.LLkParser {
    /// <summary>
    /// Token type numbers shared with the lexer; each one is also the index of its display name in
    /// tokenNames_, for example ID = 46 gives "an identifier".
    /// </summary>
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

    public const int LINK = 41;

    public const int CHAR_LITERAL = 42;

    public const int STRING_LITERAL = 43;

    public const int INT = 44;

    public const int WS = 45;

    public const int ID = 46;

    public const int ESC = 47;

		/// <summary>
		/// Every action reads and changes this one shared instance, so this parser sees and alters
		/// the same sources, formats and channels as the rest of the program.
		/// </summary>
		protected Reformer reformer = Reformer.Singleton;
		/// <summary>
		/// Set by channel_deref_call just before it dispatches with prefix "channel"; builtin and
		/// list rules then forward the line to this channel, so it must be set before they run.
		/// </summary>
		protected Channel  channel = null;
		/// <summary>
		/// The raw text of the line being parsed; SendCurrentLine needs it, so the caller must set
		/// Line to the same text the lexer reads.
		/// </summary>
		protected string   currentline = null;
		/// <summary>
		/// Destination of all listing and "is undefined" output; it must be set before parsing,
		/// because actions write to it without a null check.
		/// </summary>
		protected System.IO.TextWriter writer = null;

		public string Line	{
			get { return currentline;  }
			set { currentline = value; }
		}

		public TextWriter Writer	{
			get { return writer; }
			set { writer = value; }
		}

        /// <summary>
        /// Forwards the part of the current line after its first '.' as a "request;" message over
        /// the given channel. It then blocks until every handle in reformer.RemoteSignals is
        /// signaled. For example, "channel[0].sources" has its '.' at index 10 and is sent as
        /// "request;sources". A line with no '.' gives IndexOf -1, so the whole line is sent.
        /// </summary>
        protected void SendCurrentLine(Channel channel) {
            int pos = currentline.IndexOf('.');
			string request = "request;" + currentline.Substring(pos+1);
			RawData data = new RawData(RawData.ETHERNET);
			// The request is sent as UTF-8 bytes, and the length given to Set is the byte count,
			// not the character count.
			byte[] bytes = Encoding.UTF8.GetBytes(request);
			data.Set(bytes, (uint) bytes.Length);
			channel.Write(data);
			// Blocks the parsing thread until all remote signals are set; if any is never set, the
			// parse never resumes.
			System.Threading.WaitHandle.WaitAll(reformer.RemoteSignals);
		}

	/// <summary>
	/// Installs the display names used in error reports; every constructor path runs this except
	/// the two public ones that chain through this(...), which reach it by way of the protected
	/// constructors.
	/// </summary>
	protected void initialize() {
		tokenNames = tokenNames_;
    }


	
  protected ReformParser(TokenBuffer tokenBuf, int k) : base(tokenBuf, k) {
    initialize();
  }
  
  /// <summary>
  /// Uses one token of lookahead; the syntactic predicates in statement and deref_call make up for
  /// the short lookahead.
  /// </summary>
  public ReformParser(TokenBuffer tokenBuf) : this(tokenBuf,1) {
  }
  
  protected ReformParser(TokenStream lexer, int k) : base(lexer,k) {
    initialize();
  }
  
  public ReformParser(TokenStream lexer) : this(lexer,1) {
  }
  
  /// <summary>
  /// Shares input state with another parser, so mark/rewind positions and the guessing counter are
  /// common to both.
  /// </summary>
  public ReformParser(ParserSharedInputState state) : base(state,1) {
    initialize();
  }
  
	/// <summary>
	/// Top rule: one or more statements followed by end of input. An empty input fails at once with
	/// NoViableAltException.
	/// </summary>
	public void program() //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			{ // ( ... )+
			// Counts statements parsed so far; the loop may only stop once at least one statement
			// has been seen, which enforces the one-or-more rule.
			int _cnt3 = 0;
			for (;;)
			{
				if ((tokenSet_0_.member(LA(1)))) {
					statement();
				}
				else
				{
					if (_cnt3 >= 1) { break; } else { throw new NoViableAltException(LT(1), getFilename()); }
				}
				
				_cnt3++;
			}
			} // ( ... )+
			match(Token.EOF_TYPE);
		}
		catch (RecognitionException ex) {
			// Outside a trial parse, errors are reported and tokens are skipped up to the follow
			// set, so parsing goes on; inside a trial the exception must escape so the predicate
			// that started it sees the failure.
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_1_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Picks one kind of statement. Keyword-led forms are chosen by a switch. Forms that start with
	/// channel, self, source, format or an identifier are tried in turn, from the most specific to
	/// the most general: channel[n]. access, prefix. access, a link, a bracketed call, an index
	/// lookup, and last a bare expression. Because the order is fixed, a line such as "x[...]" is
	/// taken as a call before it could be read as an expression.
	/// </summary>
	public void statement() //throws RecognitionException, TokenStreamException
	{
		
		string response = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_create:
			case TK_listen:
			case TK_deafen:
			case TK_open:
			case TK_close:
			{
				builtin_method_call("self");
				break;
			}
			case TK_sources:
			case TK_formats:
			case TK_channels:
			{
				printlist_call("self");
				break;
			}
			case TK_print:
			{
				print_call();
				break;
			}
			// Both the condition and the branches are parsed in line, so actions inside a branch
			// run as they are reached; the condition is only parsed and is not evaluated here.
			case TK_if:
			{
				match(TK_if);
				match(LPAREN);
				expr();
				match(RPAREN);
				statement();
				{
				// A following else always binds to this nearest if; the empty alternative is
				// chosen only when the next token is in the statement follow set, and anything
				// else is a syntax error.
				if ((LA(1)==TK_else))
				{
					match(TK_else);
					statement();
				}
				else if ((tokenSet_2_.member(LA(1)))) {
				}
				else
				{
					throw new NoViableAltException(LT(1), getFilename());
				}
				
				}
				break;
			}
			case TK_while:
			{
				// The condition is parsed once and the body statement is parsed once; any commands
				// in the body run at that moment.
				match(TK_while);
				match(LPAREN);
				expr();
				match(RPAREN);
				statement();
				break;
			}
			case TK_begin:
			{
				block();
				break;
			}
			default:
				// Trial parse of "channel [ INT ] ." only. Without the dot, the same tokens are an
				// index_call, which is tried further down.
				bool synPredMatched15 = false;
				if (((LA(1)==TK_channel)))
				{
					int _m15 = mark();
					synPredMatched15 = true;
					// While guessing is non-zero, channel_index skips its int.Parse and list
					// lookup, so the trial has no side effects, and rewind puts the token stream
					// back at the mark.
					inputState.guessing++;
					try {
						{
						channel_index("self");
						match(DOT);
						}
					}
					catch (RecognitionException)
					{
						synPredMatched15 = false;
					}
					rewind(_m15);
					inputState.guessing--;
				}
				if ( synPredMatched15 )
				{
					channel_deref_call();
				}
				else {
					// "self." or "name." starts a prefixed call. This must be tried before the
					// link and method predicates, which can also start with an identifier.
					bool synPredMatched17 = false;
					if (((LA(1)==TK_self||LA(1)==ID)))
					{
						int _m17 = mark();
						synPredMatched17 = true;
						inputState.guessing++;
						try {
							{
							deref_prefix();
							match(DOT);
							}
						}
						catch (RecognitionException)
						{
							synPredMatched17 = false;
						}
						rewind(_m17);
						inputState.guessing--;
					}
					if ( synPredMatched17 )
					{
						deref_call();
					}
					else {
						// "source ... ->"-style form: any source name followed by the LINK token;
						// this trial must come before the method-call test because both accept a
						// leading identifier.
						bool synPredMatched19 = false;
						if (((LA(1)==TK_source||LA(1)==ID)))
						{
							int _m19 = mark();
							synPredMatched19 = true;
							inputState.guessing++;
							try {
								{
								source_name();
								match(LINK);
								}
							}
							catch (RecognitionException)
							{
								synPredMatched19 = false;
							}
							rewind(_m19);
							inputState.guessing--;
						}
						if ( synPredMatched19 )
						{
							link_call("self");
						}
						else {
							// An identifier followed directly by '[' is a call; an identifier
							// without '[' falls through to expr.
							bool synPredMatched23 = false;
							if (((LA(1)==ID)))
							{
								int _m23 = mark();
								synPredMatched23 = true;
								inputState.guessing++;
								try {
									{
									identifier();
									match(LBRACKET);
									}
								}
								catch (RecognitionException)
								{
									synPredMatched23 = false;
								}
								rewind(_m23);
								inputState.guessing--;
							}
							if ( synPredMatched23 )
							{
								method_call("self");
							}
							else {
								// source[...], format[...] or channel[...] with no trailing dot is
								// a description lookup; its result is kept in response but nothing
								// is printed on this path.
								bool synPredMatched25 = false;
								if (((LA(1)==TK_source||LA(1)==TK_format||LA(1)==TK_channel)))
								{
									int _m25 = mark();
									synPredMatched25 = true;
									inputState.guessing++;
									try {
										{
										index_name();
										match(LBRACKET);
										}
									}
									catch (RecognitionException)
									{
										synPredMatched25 = false;
									}
									rewind(_m25);
									inputState.guessing--;
								}
								if ( synPredMatched25 )
								{
									response=index_call("self");
								}
								else if ((tokenSet_3_.member(LA(1)))) {
									expr();
								}
								else
								{
									throw new NoViableAltException(LT(1), getFilename());
								}
								}}}}
				break;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Reads "channel [ INT ]" and returns that element of reformer.channels; for example
	/// "channel[2]" returns reformer.channels[2]. The prefix argument is not used. During a trial
	/// parse nothing is looked up and null is returned.
	/// </summary>
	public Channel  channel_index(        
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		Channel chan = null;
		IToken  c = null;
		
				    int idx = -1;
					;
		
		try {      // for error handling
			match(TK_channel);
			match(LBRACKET);
			c = LT(1);
			match(INT);
			if (0 == inputState.guessing)
			{
				// int.Parse runs on the INT token text, so a value too large for int throws
				// OverflowException, which this rule's RecognitionException handler does not
				// catch.
				idx=int.Parse(c.getText());
			}
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				chan = reformer.channels[idx];
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_4_);
			}
			else {
				throw;
			}
		}
		return chan;
	}
	
	/// <summary>
	/// Handles "channel[n]." followed by any command form. It stores the chosen channel in the
	/// shared field and passes the prefix "channel", which makes each builtin and list rule forward
	/// the line with SendCurrentLine instead of acting locally.
	/// </summary>
	public void channel_deref_call() //throws RecognitionException, TokenStreamException
	{
		
		string response = null, prefix = "channel";
		
		try {      // for error handling
			channel=channel_index("self");
			match(DOT);
			switch (LA(1))
			{
			case TK_create:
			case TK_listen:
			case TK_deafen:
			case TK_open:
			case TK_close:
			{
				builtin_method_call(prefix);
				break;
			}
			case ID:
			{
				method_call(prefix);
				break;
			}
			case TK_source:
			case TK_format:
			case TK_channel:
			{
				response=index_call(prefix);
				break;
			}
			case TK_sources:
			case TK_formats:
			case TK_channels:
			{
				printlist_call(prefix);
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Returns the prefix for a dotted call. For an identifier it returns the tagged "ID;name"
	/// string from identifier(); for self it returns the keyword's token text. Builtin rules
	/// compare this value with "self" and "channel".
	/// </summary>
	public string  deref_prefix() //throws RecognitionException, TokenStreamException
	{
		string id = null;
		
		IToken  t = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case ID:
			{
				id=identifier();
				break;
			}
			case TK_self:
			{
				t = LT(1);
				match(TK_self);
				if (0 == inputState.guessing)
				{
					id = t.getText();
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_5_);
			}
			else {
				throw;
			}
		}
		return id;
	}
	
	/// <summary>
	/// Handles "prefix." followed by a command. The prefix from deref_prefix goes straight to the
	/// builtin, link, method, index and list rules. A prefix that is neither "self" nor "channel"
	/// reaches their last branch, which prints "channel {0} is undefined" with the prefix as given,
	/// tag included.
	/// </summary>
	public void deref_call() //throws RecognitionException, TokenStreamException
	{
		
		string prefix = null;
		string response = null;
		string id = null;
		
		try {      // for error handling
			prefix=deref_prefix();
			match(DOT);
			switch (LA(1))
			{
			case TK_create:
			case TK_listen:
			case TK_deafen:
			case TK_open:
			case TK_close:
			{
				builtin_method_call(prefix);
				break;
			}
			case TK_sources:
			case TK_formats:
			case TK_channels:
			{
				printlist_call(prefix);
				break;
			}
			default:
				bool synPredMatched27 = false;
				if (((LA(1)==TK_source||LA(1)==ID)))
				{
					int _m27 = mark();
					synPredMatched27 = true;
					inputState.guessing++;
					try {
						{
						source_name();
						match(LINK);
						}
					}
					catch (RecognitionException)
					{
						synPredMatched27 = false;
					}
					rewind(_m27);
					inputState.guessing--;
				}
				if ( synPredMatched27 )
				{
					link_call(prefix);
				}
				else {
					bool synPredMatched30 = false;
					if (((LA(1)==ID)))
					{
						int _m30 = mark();
						synPredMatched30 = true;
						inputState.guessing++;
						try {
							{
							identifier();
							match(LBRACKET);
							}
						}
						catch (RecognitionException)
						{
							synPredMatched30 = false;
						}
						rewind(_m30);
						inputState.guessing--;
					}
					if ( synPredMatched30 )
					{
						method_call(prefix);
					}
					else {
						bool synPredMatched32 = false;
						if (((LA(1)==TK_source||LA(1)==TK_format||LA(1)==TK_channel)))
						{
							int _m32 = mark();
							synPredMatched32 = true;
							inputState.guessing++;
							try {
								{
								index_name();
								match(LBRACKET);
								}
							}
							catch (RecognitionException)
							{
								synPredMatched32 = false;
							}
							rewind(_m32);
							inputState.guessing--;
						}
						if ( synPredMatched32 )
						{
							response=index_call(prefix);
						}
						else if ((LA(1)==ID)) {
							id=identifier();
						}
						else
						{
							throw new NoViableAltException(LT(1), getFilename());
						}
						}}
				break;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Resolves a source reference. source[n] returns reformer.sources[n]. A plain identifier
	/// prints "&lt;name&gt; is undefined" and returns null, for example "ID;foo" gives "foo is
	/// undefined". Callers must check for null.
	/// </summary>
	public Source  source_name() //throws RecognitionException, TokenStreamException
	{
		Source src = null;
		
		string id = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_source:
			{
				src=source_index("self");
				break;
			}
			case ID:
			{
				id=identifier();
				if (0 == inputState.guessing)
				{
					// Splitting "ID;name" on ';' leaves the bare name in tmp[1].
					string[] tmp = id.Split(';'); writer.WriteLine("{0} is undefined", tmp[1]);
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_6_);
			}
			else {
				throw;
			}
		}
		return src;
	}
	
	/// <summary>
	/// Parses "source LINK source" and links the two only when both resolved. If either name was
	/// undefined its message has already been printed and the link is skipped. The prefix argument
	/// is not used.
	/// </summary>
	public void link_call(		
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		Source s1 = null, s2 = null;
		
		try {      // for error handling
			s1=source_name();
			match(LINK);
			s2=source_name();
			if (0 == inputState.guessing)
			{
				if ((s1 != null) && (s2 != null)) {
					      reformer.link(s1, s2);
					    }
				;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Dispatches on the command keyword and passes the prefix on unchanged; each command rule
	/// decides on its own between acting locally, forwarding, or reporting an undefined channel.
	/// </summary>
	public void builtin_method_call(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_create:
			{
				create_method(prefix);
				break;
			}
			case TK_listen:
			{
				listen_method(prefix);
				break;
			}
			case TK_deafen:
			{
				deafen_method(prefix);
				break;
			}
			case TK_open:
			{
				open_method(prefix);
				break;
			}
			case TK_close:
			{
				close_method(prefix);
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Returns the identifier text tagged as "ID;text", so print_call and the "undefined" messages
	/// can tell it apart from literals; it returns null during a trial parse.
	/// </summary>
	public string  identifier() //throws RecognitionException, TokenStreamException
	{
		string t = null;
		
		IToken  id = null;
		
		try {      // for error handling
			id = LT(1);
			match(ID);
			if (0 == inputState.guessing)
			{
				t = "ID;" + id.getText();
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_7_);
			}
			else {
				throw;
			}
		}
		return t;
	}
	
	/// <summary>
	/// Parses "name [ atoms ]" and collects the arguments, then always reports the function as
	/// undefined, whatever the prefix.
	/// </summary>
	public void method_call(							
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		string id = null;
		ArrayList args = new ArrayList();
		
		try {      // for error handling
			id=identifier();
			match(LBRACKET);
			arg_list(args);
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				string[] tmp = id.Split(';'); writer.WriteLine("function {0} is undefined", tmp[1]);
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Matches one of source, format or channel and returns its token text. It is called only
	/// inside predicates, where guessing is raised, so the value it returns there is null.
	/// </summary>
	public string  index_name() //throws RecognitionException, TokenStreamException
	{
		string t = null;
		
		IToken  s = null;
		IToken  f = null;
		IToken  c = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_source:
			{
				s = LT(1);
				match(TK_source);
				if (0 == inputState.guessing)
				{
					t = s.getText();
				}
				break;
			}
			case TK_format:
			{
				f = LT(1);
				match(TK_format);
				if (0 == inputState.guessing)
				{
					t = f.getText();
				}
				break;
			}
			case TK_channel:
			{
				c = LT(1);
				match(TK_channel);
				if (0 == inputState.guessing)
				{
					t = c.getText();
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_1_);
			}
			else {
				throw;
			}
		}
		return t;
	}
	
	/// <summary>
	/// Looks up a source, format or channel by index and returns its description tagged as
	/// "DESC;...". It returns null during a trial or when the lookup gives null. Only the channel
	/// branch ignores the prefix entirely. The source and format rules receive it but also ignore
	/// it.
	/// </summary>
	public string  index_call(      
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		string response = null;
		
		Source s = null;
		Format f = null;
		Channel c = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_source:
			{
				s=source_index(prefix);
				if (0 == inputState.guessing && s != null)
				{
					response = "DESC;" + s.Description();
				}
				break;
			}
			case TK_format:
			{
				f=format_index(prefix);
				if (0 == inputState.guessing && f != null)
				{
					response = "DESC;" + f.Description();
				}
				break;
			}
			case TK_channel:
			{
				c=channel_index(prefix);
				if (0 == inputState.guessing && c != null)
				{
					response = "DESC;" + c.Description();
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
		return response;
	}
	
	/// <summary>
	/// Handles sources, formats and channels. With "self" it prints each entry of the matching
	/// reformer list as "&lt;index&gt; description", counting from 0, or a "&lt;No ...&gt;" line
	/// when the list is empty. With "channel" it forwards the current line. With any other prefix
	/// it writes an undefined-channel message to the console, not to the writer.
	/// </summary>
	public void printlist_call(					
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		uint reqId;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_sources:
			{
				match(TK_sources);
				if (0 == inputState.guessing)
				{
					// C# string == compares contents, so a prefix built at run time still matches
					// "self" or "channel".
					if (prefix == "self") {
					    	if (reformer.sources.Count == 0)
					    	    writer.WriteLine("<No Sources>");
					    	else {
					    	    reqId = 0;
					    	    foreach (Source src in reformer.sources) {
					    	        writer.WriteLine("<" + reqId + "> " + src.Description());
					    	        reqId++;
					    	    }
					        }
					    }
					    else if (prefix == "channel") { 
					      // Relies on the channel field set earlier by channel_deref_call for this
					      // same statement.
					      SendCurrentLine(channel);
					    }
					    else
						System.Console.Write("channel {0} is undefined", prefix);
					;
				}
				break;
			}
			case TK_formats:
			{
				match(TK_formats);
				if (0 == inputState.guessing)
				{
					if (prefix == "self") {
					    	if (reformer.formats.Count == 0)
					    	    writer.WriteLine("<No Formats>");
					    	else {
					    	    reqId = 0;
					    	    foreach (Format fmt in reformer.formats) {
					    	        writer.WriteLine("<" + reqId + "> " + fmt.Description());
					    	        reqId++;
					    	    }
					        }
					    }
					    else if (prefix == "channel") { 
					      SendCurrentLine(channel);
					    }
					    else
						System.Console.Write("channel {0} is undefined", prefix);
					;
				}
				break;
			}
			case TK_channels:
			{
				match(TK_channels);
				if (0 == inputState.guessing)
				{
					if (prefix == "self") {
					    	if (reformer.channels.Count == 0)
					    	    writer.WriteLine("<No Channels>");
					    	else {
					    	    reqId = 0;
					    	    foreach (Channel chan in reformer.channels) {
					    	        writer.WriteLine("<" + reqId + "> " + chan.Description());
					    	        reqId++;
					    	    }
					        }
					    }
					    else if (prefix == "channel") { 
					      SendCurrentLine(channel);
					    }
					    else
						System.Console.Write("channel {0} is undefined", prefix);
					;
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Prints an index description or an atom. Tagged values are split once on the first ';'. For
	/// example, "STRING_LITERAL;\"hi\"" gives tmp[1] = "\"hi\"", and the outer quotes are then
	/// stripped to print hi. "DESC;text" and "INT;5" print their part after the tag as it is.
	/// </summary>
	public void print_call() //throws RecognitionException, TokenStreamException
	{
		
		string val = null;
		
		try {      // for error handling
			match(TK_print);
			switch (LA(1))
			{
			case TK_source:
			case TK_format:
			case TK_channel:
			{
				val=index_call("self");
				break;
			}
			case INT:
			case CHAR_LITERAL:
			case STRING_LITERAL:
			case ID:
			{
				val=atom();
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
			if (0 == inputState.guessing && val != null)
			{
				// The limit of 2 keeps any ';' inside a literal or description in tmp[1], instead
				// of splitting it further.
				string[] tmp = val.Split(new char[] {';'}, 2);
					    // An identifier has no value here, so printing one only reports it as
					    // undefined.
					    if(tmp[0] == "ID")
						writer.WriteLine("{0} is undefined", tmp[1]);
					    else if (tmp[0] == "CHAR_LITERAL" || tmp[0] == "STRING_LITERAL")
						writer.WriteLine(tmp[1].Substring(1,tmp[1].Length - 2));
					    else
						writer.WriteLine(tmp[1]);
					;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Entry to the expression grammar. It runs assignExpr, which runs asexpr, which runs mdexpr,
	/// which runs atom. Precedence comes from that nesting: '=' binds weakest and is
	/// right-associative, then + and -, then * and /. Only the syntax is checked; no value is
	/// computed.
	/// </summary>
	public void expr() //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			assignExpr();
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_8_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// "begin statements end". Unlike program, zero statements are allowed between the keywords.
	/// </summary>
	public void block() //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			match(TK_begin);
			{ // ( ... )*
			for (;;)
			{
				if ((tokenSet_0_.member(LA(1)))) {
					statement();
				}
				else
				{
					break;
				}
				
			}
			} // ( ... )*
			match(TK_end);
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Appends atoms to the caller's list until the next token cannot start an atom, for example
	/// "INT;5" or "ID;x". Nulls are skipped, so the list holds only tagged strings. The caller
	/// matches the closing ']'.
	/// </summary>
	public void arg_list(
	ArrayList args
	) //throws RecognitionException, TokenStreamException
	{
		
		string arg;
		
		try {      // for error handling
			{ // ( ... )*
			for (;;)
			{
				if ((tokenSet_3_.member(LA(1)))) {
					arg=atom();
					if (0 == inputState.guessing)
					{
						if (arg != null) args.Add(arg);
					}
				}
				else
				{
					break;
				}
				
			}
			} // ( ... )*
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_9_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Parses "create [ name direction atoms ]". The direction keyword text is always the first
	/// argument and the tagged atoms follow it. With "self" the name and the arguments, as a string
	/// array, go to reformer.create. With "channel" the line is forwarded instead.
	/// </summary>
	public void create_method(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		IToken  i = null;
		IToken  n = null;
		IToken  o = null;
		IToken  io = null;
		string  id = null;
		ArrayList args = new ArrayList();
		
		try {      // for error handling
			match(TK_create);
			match(LBRACKET);
			i = LT(1);
			match(ID);
			if (0 == inputState.guessing)
			{
				id = i.getText();
			}
			// Exactly one of in, out or inout must follow the name; any other token is a syntax
			// error before the arguments are read.
			switch (LA(1))
			{
			case TK_in:
			{
				n = LT(1);
				match(TK_in);
				if (0 == inputState.guessing)
				{
					args.Add(n.getText());
				}
				break;
			}
			case TK_out:
			{
				o = LT(1);
				match(TK_out);
				if (0 == inputState.guessing)
				{
					args.Add(o.getText());
				}
				break;
			}
			case TK_inout:
			{
				io = LT(1);
				match(TK_inout);
				if (0 == inputState.guessing)
				{
					args.Add(io.getText());
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
			arg_list(args);
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				if (prefix == "self") {
					    reformer.create(id,(string[]) args.ToArray(typeof(string)));
					}
					else if (prefix == "channel") { 
					    SendCurrentLine(channel);
					}
					else
					    writer.WriteLine("channel {0} is undefined", prefix);
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Parses "listen [ port optional-string ]". With "self" it calls the two-argument listen when
	/// a string was given, with its surrounding quotes removed, for example "\"host\"" becomes
	/// host. With no string it calls the one-argument listen.
	/// </summary>
	public void listen_method(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		IToken  p = null;
		IToken  sl = null;
		
		    int port  = -1;
		    string ip = null;
		    ;
		
		try {      // for error handling
			match(TK_listen);
			match(LBRACKET);
			p = LT(1);
			match(INT);
			if (0 == inputState.guessing)
			{
				port=int.Parse(p.getText());
			}
			{
			// The string is optional, so a ']' right after the port is also accepted; any other
			// token is an error.
			switch (LA(1))
			{
			case STRING_LITERAL:
			{
				sl = LT(1);
				match(STRING_LITERAL);
				if (0 == inputState.guessing)
				{
					ip=sl.getText();
				}
				break;
			}
			case RBRACKET:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
			}
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				if (prefix == "self") {
					    if(ip != null)
					      reformer.listen(port, ip.Substring(1, ip.Length - 2));
					    else
					      reformer.listen(port);
					}
					else if (prefix == "channel") { 
					    SendCurrentLine(channel);
					}
					else
					    Console.Write("channel {0} is undefined", prefix);
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Parses "deafen [ port ]"; the port text is parsed to int only when acting locally with
	/// "self".
	/// </summary>
	public void deafen_method(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		IToken  p = null;
		
		try {      // for error handling
			match(TK_deafen);
			match(LBRACKET);
			p = LT(1);
			match(INT);
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				if (prefix == "self") {
					      reformer.deafen(int.Parse(p.getText()));  
					    }
					    else if (prefix == "channel") { 
					      SendCurrentLine(channel);
					    }
					    else
						Console.Write("channel {0} is undefined", prefix);
					;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Parses "open [ port string ]"; both parts are required, and the string's first and last
	/// characters, its quotes, are removed before it reaches reformer.open.
	/// </summary>
	public void open_method(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		IToken  p = null;
		IToken  sl = null;
		
		    int port  = -1;
		    string ip = null;
		    ;
		
		try {      // for error handling
			match(TK_open);
			match(LBRACKET);
			p = LT(1);
			match(INT);
			if (0 == inputState.guessing)
			{
				port=int.Parse(p.getText());
			}
			sl = LT(1);
			match(STRING_LITERAL);
			if (0 == inputState.guessing)
			{
				ip=sl.getText();
			}
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				if (prefix == "self") {
					      reformer.open(port, ip.Substring(1, ip.Length - 2));
					    }
					    else if (prefix == "channel") { 
					      SendCurrentLine(channel);
					    }
					    else
						Console.Write("channel {0} is undefined", prefix);
					;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Parses "close" followed by a channel reference with no brackets around it. Locally, it
	/// closes the channel only if channel_name resolved it; an undefined name has already been
	/// reported there.
	/// </summary>
	public void close_method(
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		
		Channel c = null;
		
		try {      // for error handling
			match(TK_close);
			c=channel_name();
			if (0 == inputState.guessing)
			{
				if (prefix == "self") {
					      if (c != null) {
						reformer.close(c);
					      }
					    }
					    else if (prefix == "channel") { 
					      SendCurrentLine(channel);
					    }
					    else
						Console.Write("channel {0} is undefined", prefix);
					;
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Like source_name but for channels: channel[n] returns reformer.channels[n], and an
	/// identifier prints "&lt;name&gt; is undefined" and returns null.
	/// </summary>
	public Channel  channel_name() //throws RecognitionException, TokenStreamException
	{
		Channel chan = null;
		
		string  id = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case TK_channel:
			{
				chan=channel_index("self");
				break;
			}
			case ID:
			{
				id=identifier();
				if (0 == inputState.guessing)
				{
					string[] tmp = id.Split(';'); writer.WriteLine("{0} is undefined", tmp[1]);
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
		return chan;
	}
	
	/// <summary>
	/// Reads "source [ INT ]" and returns reformer.sources at that index; the prefix argument is
	/// not used, and during a trial parse null is returned without a lookup.
	/// </summary>
	public Source  source_index(        
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		Source src = null;
		
		IToken  s = null;
		
		    int idx = -1;
		;
		
		try {      // for error handling
			match(TK_source);
			match(LBRACKET);
			s = LT(1);
			match(INT);
			if (0 == inputState.guessing)
			{
				idx=int.Parse(s.getText());
			}
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				src = reformer.sources[idx];
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_6_);
			}
			else {
				throw;
			}
		}
		return src;
	}
	
	/// <summary>
	/// Reads "format [ INT ]" and returns reformer.formats at that index, with the same trial and
	/// prefix behavior as source_index.
	/// </summary>
	public Format  format_index(        
	string prefix
	) //throws RecognitionException, TokenStreamException
	{
		Format fmt = null;
		
		IToken  f = null;
		
		    int idx = -1;
		;
		
		try {      // for error handling
			match(TK_format);
			match(LBRACKET);
			f = LT(1);
			match(INT);
			if (0 == inputState.guessing)
			{
				idx=int.Parse(f.getText());
			}
			match(RBRACKET);
			if (0 == inputState.guessing)
			{
				fmt = reformer.formats[idx];
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_2_);
			}
			else {
				throw;
			}
		}
		return fmt;
	}
	
	/// <summary>
	/// Returns one tagged atom, "ID;", "INT;", "CHAR_LITERAL;" or "STRING_LITERAL;" followed by the
	/// token text. The literal text keeps its quotes, which print_call later strips.
	/// </summary>
	public string  atom() //throws RecognitionException, TokenStreamException
	{
		string t = null;
		
		IToken  i = null;
		IToken  cl = null;
		IToken  sl = null;
		
		try {      // for error handling
			switch (LA(1))
			{
			case ID:
			{
				t=identifier();
				break;
			}
			case INT:
			{
				i = LT(1);
				match(INT);
				if (0 == inputState.guessing)
				{
					t =  "INT;" + i.getText();
				}
				break;
			}
			case CHAR_LITERAL:
			{
				cl = LT(1);
				match(CHAR_LITERAL);
				if (0 == inputState.guessing)
				{
					t =  "CHAR_LITERAL;" + cl.getText();
				}
				break;
			}
			case STRING_LITERAL:
			{
				sl = LT(1);
				match(STRING_LITERAL);
				if (0 == inputState.guessing)
				{
					t =  "STRING_LITERAL;" + sl.getText();
				}
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_10_);
			}
			else {
				throw;
			}
		}
		return t;
	}
	
	/// <summary>
	/// Right-recursive: "a = b = c" parses as a = (b = c). After the left side, the tokens that can
	/// start the next statement, or a closing ')', end the expression.
	/// </summary>
	public void assignExpr() //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			asexpr();
			{
			switch (LA(1))
			{
			case ASSIGN:
			{
				match(ASSIGN);
				assignExpr();
				break;
			}
			case EOF:
			case TK_self:
			case TK_print:
			case TK_create:
			case TK_listen:
			case TK_deafen:
			case TK_open:
			case TK_close:
			case TK_sources:
			case TK_source:
			case TK_formats:
			case TK_format:
			case TK_channels:
			case TK_channel:
			case TK_if:
			case TK_else:
			case TK_while:
			case TK_begin:
			case TK_end:
			case RPAREN:
			case CHAR_LITERAL:
			case STRING_LITERAL:
			case INT:
			case ID:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			}
			}
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_8_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Loops over '+' and '-' to chain mdexpr operands left to right; a term with no operator is a
	/// single mdexpr.
	/// </summary>
	public void asexpr() //throws RecognitionException, TokenStreamException
	{
		
		try {      // for error handling
			mdexpr();
			{ // ( ... )*
			for (;;)
			{
				if ((LA(1)==PLUS||LA(1)==MINUS)) {
					{
					switch (LA(1))
					{
					case PLUS:
					{
						match(PLUS);
						break;
					}
					case MINUS:
					{
						match(MINUS);
						break;
					}
					default:
					{
						throw new NoViableAltException(LT(1), getFilename());
					}
					}
					}
					mdexpr();
				}
				else
				{
					break;
				}
				
			}
			} // ( ... )*
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_11_);
			}
			else {
				throw;
			}
		}
	}
	
	/// <summary>
	/// Loops over '*' and '/'; t is overwritten by each atom and not used, so nothing is evaluated.
	/// </summary>
	public void mdexpr() //throws RecognitionException, TokenStreamException
	{
		
		string t = null;
		
		try {      // for error handling
			t=atom();
			{ // ( ... )*
			for (;;)
			{
				if ((LA(1)==STAR||LA(1)==SLASH)) {
					{
					switch (LA(1))
					{
					case STAR:
					{
						match(STAR);
						break;
					}
					case SLASH:
					{
						match(SLASH);
						break;
					}
					default:
					{
						throw new NoViableAltException(LT(1), getFilename());
					}
					}
					}
					t=atom();
				}
				else
				{
					break;
				}
				
			}
			} // ( ... )*
		}
		catch (RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				recover(ex,tokenSet_12_);
			}
			else {
				throw;
			}
		}
	}
	
	private void initializeFactory()
	{
	}
	
	/// <summary>
	/// Display names indexed by token type, so tokenNames_[INT] is "INT"; the order must match the
	/// constants above.
	/// </summary>
	public static readonly string[] tokenNames_ = new string[] {
		@"""<0>""",
		@"""EOF""",
		@"""<2>""",
		@"""NULL_TREE_LOOKAHEAD""",
		@"""self""",
		@"""print""",
		@"""create""",
		@"""destroy""",
		@"""link""",
		@"""unlink""",
		@"""listen""",
		@"""deafen""",
		@"""open""",
		@"""close""",
		@"""sources""",
		@"""source""",
		@"""formats""",
		@"""format""",
		@"""channels""",
		@"""channel""",
		@"""in""",
		@"""out""",
		@"""inout""",
		@"""if""",
		@"""else""",
		@"""while""",
		@"""begin""",
		@"""end""",
		@"""DOT""",
		@"""COMMA""",
		@"""LBRACKET""",
		@"""RBRACKET""",
		@"""LBRACE""",
		@"""RBRACE""",
		@"""LPAREN""",
		@"""RPAREN""",
		@"""ASSIGN""",
		@"""PLUS""",
		@"""MINUS""",
		@"""STAR""",
		@"""SLASH""",
		@"""LINK""",
		@"""CHAR_LITERAL""",
		@"""STRING_LITERAL""",
		@"""INT""",
		@"""WS""",
		@"""an identifier""",
		@"""ESC"""
	};
	
	/// <summary>
	/// Token-type sets used by the decision tests and as recovery sets in recover(); each is fixed
	/// and shared by every parser instance.
	/// </summary>
	public static readonly BitSet tokenSet_0_ = new BitSet(new long[]{101155179854960L, 0L});
	public static readonly BitSet tokenSet_1_ = new BitSet(new long[]{2L, 0L});
	public static readonly BitSet tokenSet_2_ = new BitSet(new long[]{101155330849906L, 0L});
	public static readonly BitSet tokenSet_3_ = new BitSet(new long[]{101155069755392L, 0L});
	public static readonly BitSet tokenSet_4_ = new BitSet(new long[]{101155599285362L, 0L});
	public static readonly BitSet tokenSet_5_ = new BitSet(new long[]{268435456L, 0L});
	public static readonly BitSet tokenSet_6_ = new BitSet(new long[]{103354354105458L, 0L});
	public static readonly BitSet tokenSet_7_ = new BitSet(new long[]{105522507283570L, 0L});
	public static readonly BitSet tokenSet_8_ = new BitSet(new long[]{101189690588274L, 0L});
	public static readonly BitSet tokenSet_9_ = new BitSet(new long[]{2147483648L, 0L});
	public static readonly BitSet tokenSet_10_ = new BitSet(new long[]{103322141850738L, 0L});
	public static readonly BitSet tokenSet_11_ = new BitSet(new long[]{101258410065010L, 0L});
	public static readonly BitSet tokenSet_12_ = new BitSet(new long[]{101670726925426L, 0L});
	
}
}
