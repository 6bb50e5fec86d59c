/*
 * Declares a conversion of one received line into a remote string.
 */
using System.Net.Sockets;

namespace reform.core
{
	public interface ChannelParser
	{
		string ParseRemoteString(string line);
	}
}
