using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace reform.tests
{
	/// <summary>A channel opened to this program's own listener stands in for another reform program.</summary>
	public class ChannelTests : InterpreterTest
	{
		void Connect(int port)
		{
			Assert.Equal("", Run("listen[" + port + " \"127.0.0.1\"] open[" + port + " \"127.0.0.1\"]"));
			// The listener accepts asynchronously, so the accepted end appears a little later than
			// the opened end; wait until both are listed.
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
			// Once the listener is gone, the connection is refused.
			Assert.StartsWith("error: Connection refused", Run("open[5650 \"127.0.0.1\"]"));
			Assert.Equal("error: Listener for port 5650 does not exist.  ", Run("deafen[5650]"));
		}

		[Fact]
		public void RemoteCommandsRunInTheOtherProgramAndPrintItsOutput()
		{
			Connect(5660);
			Run("channel[0].sources");
			// The remote output shows up on the console rather than in Run's result, because a
			// response is printed by the channel's read callback.
			Assert.Equal("<No Sources>\n", console.ToString());
			Run("channel[0].create[unicast in 5661]");
			// The create ran in this process, so it adds to the same reformer.sources.
			Assert.Single(reformer.sources);
			Run("channel[0].deafen[5660]");
			Run("channel[0].deafen[5660]");
			// The second deafen fails on the remote side, and its error comes back as response
			// text.
			Assert.EndsWith("error: Listener for port 5660 does not exist.  ", console.ToString());
		}

		[Fact]
		public async Task CloseRemovesTheChannel()
		{
			Connect(5670);
			Run("deafen[5670]");
			Assert.Equal("", Run("close channel[0]"));
			// Closing one end removes only that end; the survivor is now channel[0].
			Assert.Single(reformer.channels);
			await Task.Delay(200);
			// The delay lets the surviving end see the zero-length receive and close itself.
			// WaitAsync fails the test after 5 seconds instead of blocking if the request never
			// returns.
			Assert.StartsWith("error: ", await Task.Run(() => Run("channel[0].sources")).WaitAsync(System.TimeSpan.FromSeconds(5)));
			Run("close channel[0]");
			Assert.Equal("<No Channels>\nfoo is undefined\n", Run("channels close foo"));
		}

		static byte[] Message(string text)
		{
			// text.Length counts chars, which matches the UTF-8 byte count only for ASCII text
			// such as these messages.
			return System.BitConverter.GetBytes(text.Length).Concat(Encoding.UTF8.GetBytes(text)).ToArray();
		}

		[Fact]
		public void MessagesJoinedOrSplitOnTheWireRunOneByOne()
		{
			Run("listen[5680 \"127.0.0.1\"]");
			using (TcpClient other = new TcpClient("127.0.0.1", 5680))
			{
				// Two whole messages in one send must still run as two requests.
				other.Client.Send(Message("request;print 1").Concat(Message("request;print 2")).ToArray());
				byte[] split = Message("request;print 3");
				// Six bytes are the 4 length bytes plus 2 text bytes; the sleep makes it likely
				// that the halves arrive in separate receives.
				other.Client.Send(split, 0, 6, SocketFlags.None);
				Thread.Sleep(100);
				other.Client.Send(split, 6, split.Length - 6, SocketFlags.None);
				byte[] expected = Message("response;1\n").Concat(Message("response;2\n")).Concat(Message("response;3\n")).ToArray();
				byte[] received = new byte[expected.Length];
				other.Client.ReceiveTimeout = 5000;
				// Receive may return fewer bytes than asked, so keep reading until all three
				// responses are in.
				for (int count = 0; count < received.Length; )
					count += other.Client.Receive(received, count, received.Length - count, SocketFlags.None);
				Assert.Equal(expected, received);
			}
			Run("deafen[5680]");
		}
	}
}
