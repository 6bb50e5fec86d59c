using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net.Sockets;

namespace reform.core
{
	/// <summary>A TCP connection to another reform program.  A "request;" message received is
	/// run by the ChannelParser and answered with "response;" and its output; a "response;"
	/// message received is printed and sets the response signal.  Each message goes with its
	/// length before it, as TCP may split a message over several receives or join two in one.</summary>
	public class Channel
	{
		protected static readonly string REQUEST = "request;";
		protected static readonly string RESPONSE = "response;";

		protected Socket socket_;
		protected ChannelParser parser_;
		protected EventWaitHandle responseSignal_;
		protected RawData buffer_ = new RawData();
		protected List<byte> received_ = new List<byte>();	// the bytes of messages not yet whole
		protected string description_;

		public Channel(Socket socket, ChannelParser parser, EventWaitHandle responseSignal)
		{
			socket_ = socket;
			parser_ = parser;
			responseSignal_ = responseSignal;
			description_ = "channel " + socket.LocalEndPoint + " to " + socket.RemoteEndPoint;
			ActivateRead();
		}

		public void Write(RawData data)
		{
			// Each frame is four length bytes in the machine's byte order, then the payload, so a
			// 5-byte payload makes a 9-byte message. Both ends must share byte order.
			byte[] message = new byte[4 + data.Total];
			BitConverter.GetBytes((int) data.Total).CopyTo(message, 0);
			Array.Copy(data.Data, 0, message, 4, data.Total);
			socket_.Send(message);
		}

		public void Close()
		{
			socket_.Close();
		}

		public string Description()
		{
			return description_;
		}

		protected void ActivateRead()
		{
			// buffer_ holds 65535 bytes and is reused. HandleRead copies its bytes into received_
			// before the next receive starts.
			socket_.BeginReceive(buffer_.Data, 0, buffer_.Data.Length, SocketFlags.None, HandleRead, null);
		}

		protected void HandleRead(IAsyncResult ar)
		{
			try
			{
				buffer_.Total = (uint) socket_.EndReceive(ar);
				if (buffer_.Total == 0) { Close(); return; }	// closed on the other side: a request now fails

				received_.AddRange(new ArraySegment<byte>(buffer_.Data, 0, (int) buffer_.Total));
				while (received_.Count >= 4)
				{
					byte[] bytes = received_.ToArray();
					int length = BitConverter.ToInt32(bytes, 0);
					// With length 10, the frame is whole once 14 bytes are buffered.
					if (bytes.Length < 4 + length) break;	// the rest comes with a later receive
					string message = Encoding.UTF8.GetString(bytes, 4, length);
					received_.RemoveRange(0, 4 + length);
					// A message that starts with neither prefix is removed and dropped.
					if (message.StartsWith(REQUEST))
					{
						string output = parser_.ParseRemoteString(message.Substring(REQUEST.Length));
						RawData response = new RawData(0);
						response.Data = Encoding.UTF8.GetBytes(RESPONSE + output);
						Write(response);
					}
					else if (message.StartsWith(RESPONSE))
					{
						Console.Write(message.Substring(RESPONSE.Length));
						responseSignal_.Set();
					}
				}
				// The next receive is begun only after every whole message is handled, so messages
				// on one channel are handled one at a time.
				ActivateRead();
			}
			catch (ObjectDisposedException) { }		// closed on this side
			catch (SocketException) { Close(); }			// reset on the other side
		}
	}
}
