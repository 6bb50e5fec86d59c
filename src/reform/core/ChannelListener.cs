/*
 * Keeps one started TcpListener per port, each with an asynchronous accept already begun that
 * reports to the caller's callback. Ports are unique keys: adding a port that is already present,
 * or removing one that is absent, throws.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace reform.core
{
	public class ChannelListener
	{	
	    protected Dictionary<int, TcpListener> listeners_ =
	        new Dictionary<int, TcpListener>();
	        
		public void AddListener(int port, AsyncCallback callback) 
		{
			if (listeners_.ContainsKey(port)) 
		    {
		        throw new Exception("Listener for port " + port + " already exists.  ");
		    }
		    
    		// IPAddress.Any binds the port on every local address.
    		TcpListener listener = new TcpListener(IPAddress.Any, port);
    		listener.Start();
    		// The listener is passed as async state so the callback can reach it through the
    		// result's AsyncState.
    		listener.BeginAcceptSocket(callback, listener);
            listeners_.Add(port, listener);
		}

	    public void AddListener(int port, string iface, AsyncCallback callback)
	    {
		    if (listeners_.ContainsKey(port)) 
		    {
		        throw new Exception("Listener for port " + port + " already exists.  ");
		    }
    		    
    		// The interface text is resolved through DNS, and the first address returned is the
    		// one bound.
    		IPAddress[] ip = Dns.GetHostAddresses(iface);		    
    		TcpListener listener = new TcpListener(ip[0], port);
		    listener.Start();
		    listener.BeginAcceptSocket(callback, listener);
            listeners_.Add(port, listener);
		}
		
		
		public void RemoveListener(int port) 
		{
		    if (!listeners_.ContainsKey(port)) 
		    {
		        throw new Exception("Listener for port " + port + " does not exist.  ");
		    }
         
		    // The entry is dropped only after its listener is stopped and its socket closed.
		    listeners_[port].Stop();
		    listeners_[port].Server.Close();
		    listeners_.Remove(port);
		}
		
	}
}
