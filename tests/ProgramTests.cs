/*
 * Runs the built program as a separate process under dotnet, feeds it every line at once, then
 * closes standard input so the program reaches end of input and exits. It returns standard output
 * with "\r\n" made "\n", and standard error. The checks show a "reform -> " prompt printed before
 * each line, and errors going to standard error rather than to the output.
 */
using System.Diagnostics;
using reform;
using Xunit;

namespace reform.tests
{
	/// <summary>Starts the program itself and types lines at its prompt.</summary>
	public class ProgramTests
	{
		static string[] Start(string input)
		{
			ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Reformer).Assembly.Location) {
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
			};
			using (Process program = Process.Start(info))
			{
				program.StandardInput.Write(input);
				program.StandardInput.Close();
				string output = program.StandardOutput.ReadToEnd();
				string errors = program.StandardError.ReadToEnd();
				program.WaitForExit();
				return new string[] { output.Replace("\r\n", "\n"), errors };
			}
		}

		[Fact]
		public void StartRunsEachLineAndPrintsCommandErrors()
		{
			string[] result = Start("print 42\ncreate[nosuch in 1]\nprint 7\n");
			// StartsWith accepts anything printed after the last line; the failed create prints
			// nothing on standard output.
			Assert.StartsWith("reform -> 42\n\nreform -> \nreform -> 7\n", result[0]);
			Assert.StartsWith("error: Type-name \"nosuch\" is invalid.\n", result[1]);
		}

		[Fact]
		public void SyntaxErrorsAreReportedAndTheNextLineRuns()
		{
			string[] result = Start("print\ncreate[unicast]\nsources ]\nprint 7\n");
			// "sources ]" still lists the sources before the syntax error on ']' is reported.
			Assert.StartsWith("reform -> \nreform -> \nreform -> <No Sources>\n\nreform -> 7\n", result[0]);
			// Three lines, three errors: "print" runs out at <EOF>, "create[unicast]" stops at
			// ']', and "sources ]" finds ']' where end of input is expected.
			Assert.StartsWith("syntax error: unexpected token: <EOF>\nsyntax error: unexpected token: ]\n"
				+ "syntax error: expecting \"EOF\", found ']'\n", result[1]);
		}
	}
}
