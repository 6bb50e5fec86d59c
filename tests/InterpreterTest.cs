/*
 * Base class for the interpreter tests. Each test object sends Console output and errors to its
 * own StringWriters and drives the shared Reformer.Singleton. Dispose closes every source and
 * channel so the next test starts empty. Parallel runs are disabled because all tests share the
 * singleton, the Console and real ports.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using reform;
using reform.core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace reform.tests
{
	/// <summary>Runs lines through the ParserDelegate (ReformLexer, ReformParser and Reformer.Singleton,
	/// as Main joins them), with the remote parser set as Main sets it.</summary>
	public abstract class InterpreterTest : IDisposable
	{
		/// <summary>
		/// Static, so every test assigns the same remote parser to the singleton.
		/// </summary>
		protected static readonly ChannelParser remoteParser = new ParserDelegate();
		protected readonly ChannelParser parser = new ParserDelegate();
		protected readonly Reformer reformer = Reformer.Singleton;
		protected readonly StringWriter console = new StringWriter();
		protected readonly StringWriter errors = new StringWriter();

		protected InterpreterTest()
		{
			reformer.RemoteParser = remoteParser;
			Console.SetOut(console);
			Console.SetError(errors);
		}

		protected string Run(string line)
		{
			// Returns what ParseRemoteString gives back for the line, with Windows line ends made
			// "\n" so the expected strings work on any platform.
			return parser.ParseRemoteString(line).Replace("\r\n", "\n");
		}

		protected static void WaitFor(Func<bool> condition)
		{
			// Polls up to 100 times at 50 ms, about 5 seconds, then asserts, so a condition that
			// never holds fails the test instead of hanging it.
			for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(50);
			Assert.True(condition());
		}

		public void Dispose()
		{
			// ToArray copies the lists first, because close removes items from the lists being
			// walked.
			foreach (Source source in reformer.sources.ToArray()) reformer.close(source);
			foreach (Channel channel in reformer.channels.ToArray()) reformer.close(channel);
		}
	}
}
