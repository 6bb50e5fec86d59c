using Xunit;

namespace reform.tests
{
	/// <summary>A channel opened to this program's own listener stands in for another reform program.</summary>
	public class ChannelTests : InterpreterTest
	{
		void Connect(int port)
		{
			Assert.Equal("", Run("listen[" + port + " \"127.0.0.1\"] open[" + port + " \"127.0.0.1\"]"));
			WaitFor(() => reformer.channels.Count == 2);
		}

		[Fact]
		public void OpenToAListenerListsAndDescribesBothEnds()
		{
			Connect(5640);
			Assert.Matches("^<0> channel 127.0.0.1:\\d+ to 127.0.0.1:\\d+\n<1> channel 127.0.0.1:\\d+ to 127.0.0.1:\\d+\n$",
				Run("channels"));
			Assert.Equal(reformer.channels[0].Description() + "\n", Run("print channel[0]"));
			Run("deafen[5640]");
		}

		[Fact]
		public void ListenAndDeafenReportTheListenersErrors()
		{
			Assert.Equal("", Run("listen[5650]"));
			Assert.Equal("error: Listener for port 5650 already exists.  ", Run("listen[5650]"));
			Assert.Equal("", Run("deafen[5650]"));
			Assert.StartsWith("error: Connection refused", Run("open[5650 \"127.0.0.1\"]"));
			Assert.Equal("error: Listener for port 5650 does not exist.  ", Run("deafen[5650]"));
		}

		[Fact]
		public void RemoteCommandsRunInTheOtherProgramAndPrintItsOutput()
		{
			Connect(5660);
			Run("channel[0].sources");
			Assert.Equal("<No Sources>\n", console.ToString());
			Run("channel[0].create[unicast in 5661]");
			Assert.Single(reformer.sources);
			Run("channel[0].deafen[5660]");
			Run("channel[0].deafen[5660]");
			Assert.EndsWith("error: Listener for port 5660 does not exist.  ", console.ToString());
		}

		[Fact]
		public void CloseRemovesTheChannel()
		{
			Connect(5670);
			Run("deafen[5670]");
			Assert.Equal("", Run("close channel[0]"));
			Assert.Single(reformer.channels);
			Run("close channel[0]");
			Assert.Equal("<No Channels>\nfoo is undefined\n", Run("channels close foo"));
		}
	}
}
