/*
 * Declares a check deciding whether a line received on a channel is accepted.
 */
using System.Net.Sockets;

namespace reform.core
{
	public interface Authenticator
	{
		bool Authenticate(Channel channel, string line);
	}
}
