/*
 * Tests the unicast sources on local ports: creating each form and listing it, the messages of
 * failed creates, links that forward datagrams from one source to others, and closing a source.
 * Each test uses its own ports, and the base class closes whatever was created.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using reform.core;
using Xunit;

namespace reform.tests
{
	public class SourceTests : InterpreterTest
	{
		[Fact]
		public void CreateBindsAndAimsEachFormAndListsIt()
		{
			// The forms are: in with a port and an optional address; out with a port and an
			// address; inout with two ports and one address; and inout with a port and address for
			// each side. "self.create" acts like "create".
			Assert.Equal("", Run("create[unicast in 5610] create[unicast in 5611 \"127.0.0.1\"]"
				+ " create[unicast out 5612 \"127.0.0.1\"] create[unicast inout 5613 5614 \"127.0.0.1\"]"
				+ " create[unicast inout 5615 \"127.0.0.1\" 5616 \"127.0.0.1\"] self.create[unicast in 5617]"));
			// Without an address, an in port binds to 0.0.0.0.
			Assert.Equal("<0> unicast in 0.0.0.0:5610\n<1> unicast in 127.0.0.1:5611\n"
				+ "<2> unicast out to 127.0.0.1:5612\n<3> unicast inout 0.0.0.0:5613 to 127.0.0.1:5614\n"
				+ "<4> unicast inout 127.0.0.1:5615 to 127.0.0.1:5616\n<5> unicast in 0.0.0.0:5617\n", Run("sources"));
			Assert.Equal("unicast in 127.0.0.1:5611\n", Run("print source[1]"));
			// Port 5610 is still held by source 0, so binding it again throws.
			Assert.Throws<SocketException>(() => new UdpClient(5610));
		}

		[Fact]
		public void CreateMistakesReportTheCreatorsMessages()
		{
			// Each message is compared exactly as the creator writes it, including its spelling
			// and the trailing spaces; the Type-name message has none.
			Assert.Equal("error: unicast with 'in' data direction requires specification of an input port parameter.  ",
				Run("create[unicast in]"));
			Assert.Equal("error: First paramter following unicast with 'in' data direction must be of INT type.  ",
				Run("create[unicast in \"x\"]"));
			Assert.Equal("error: unicast with 'out' data direction requires specification of output port and address parameters.  ",
				Run("create[unicast out 5620]"));
			Assert.Equal("error: Second paramter following unicast with 'inout' data direction must be of INT type.  ",
				Run("create[unicast inout 5621 'x' \"127.0.0.1\"]"));
			Assert.Equal("error: Type-name \"nosuch\" is invalid.", Run("create[nosuch in 1]"));
			// No failed create leaves a source behind.
			Assert.Equal("<No Sources>\n", Run("sources"));
		}

		[Fact]
		public void LinkForwardsEveryDatagram()
		{
			using (UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 5631)))
			using (UdpClient sender = new UdpClient())
			{
				receiver.Client.ReceiveTimeout = 5000;
				Run("create[unicast in 5630] create[unicast out 5631 \"127.0.0.1\"] create[unicast out 5632 \"127.0.0.1\"]");
				// One in source may link to several out sources; 632 shows that an IN source
				// cannot be a link's target.
				Assert.Equal("", Run("source[0] -> source[2] source[0] -> source[1]"));
				Assert.Equal("error: Attempt to write from an IN source.", Run("source[0] -> source[0]"));
				IPEndPoint from = null;
				foreach (string datagram in new string[] { "first", "second", "third" })
				{
					// Source 0 listens on 5630 and forwards to 5631, where the receiver reads.
					// Source 2 forwards to 5632, where nothing listens. Datagrams go one at a
					// time, and each must arrive in turn.
					sender.Send(System.Text.Encoding.UTF8.GetBytes(datagram), datagram.Length, "127.0.0.1", 5630);
					Assert.Equal(datagram, System.Text.Encoding.UTF8.GetString(receiver.Receive(ref from)));
				}
			}
		}

		[Fact]
		public void ARemovedOrClosedSourceStopsReadingQuietly()
		{
			Run("create[unicast in 5633]");
			Source source = reformer.sources[0];
			// The source is removed from the list first, then sent a datagram, then closed a
			// second time; the sleeps give its read callback time to run after each step.
			reformer.close(source);
			using (UdpClient sender = new UdpClient()) sender.Send(new byte[] { 1 }, 1, "127.0.0.1", 5633);
			Thread.Sleep(200);
			source.Close();
			Thread.Sleep(200);
			Assert.Equal("<No Sources>\n", Run("sources"));
		}
	}
}
