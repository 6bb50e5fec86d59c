/*
 * Runs an interactive console loop that reads a line, parses it with output written to standard
 * output, and reports exceptions on standard error. It then prompts and reads again, with no exit
 * condition inside the loop.
 */
using System;
using System.IO;
using reform.parser;
using reform.core;

namespace reform {

internal class reform {

	private static void Main(string[] args) {
		ParserDelegate parserDelegate = new ParserDelegate();
		Reformer.Singleton.RemoteParser = parserDelegate;

		Console.Write("reform -> ");
		string line = Console.In.ReadLine();

		ReformLexer lexer = new ReformLexer(new StringReader(line));
		ReformParser parser = new ReformParser(lexer);
		while (true) {
			try {

				parser.Writer = Console.Out;
				parser.Line = line;
				parser.program();

			}
			catch (Exception e) { Console.Error.WriteLine("error: " + e.Message); }

			Console.Write("\r\nreform -> ");
			line = Console.In.ReadLine();

			// The same lexer and parser are reused for every line, so both are reset with the new
			// input rather than rebuilt.
			lexer.resetState(new StringReader(line));
			parser.resetState();
		}
	}

}

}
