/*
 * Parses one input line with a new lexer and parser, sending the parser's output into a reused
 * StringWriter and returning that text, or "error: " plus the exception message.
 */
using System;
using System.IO;
using antlr;
using reform.core;
using reform.parser;

namespace reform {

internal class ParserDelegate : ChannelParser {

	private StringWriter collector = new StringWriter();

	public string ParseRemoteString(string line) {
		string output;

		ReformLexer lexer = new ReformLexer(new StringReader(line));
		ReformParser parser = new ReformParser(lexer);
		try {

			parser.Writer = collector;
			parser.Line = line;
			parser.program();

			output = collector.ToString();
			// Empties the shared collector after a successful parse so the next call's output does
			// not include this one's.
			collector.GetStringBuilder().Remove(0, collector.GetStringBuilder().Length);
		}
		catch (Exception e) { output = "error: " + e.Message; }
		return output;
	}

}

}
