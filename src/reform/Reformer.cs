/*
 * Single process-wide hub that creates sources through a name-keyed factory, tracks them, and
 * hands them to a monitor that forwards each read to linked destination sources. It also manages
 * TCP channels: outgoing ones made by open and incoming ones accepted on listened ports through
 * HandleAccept. Each channel is built with the current remote parser and one shared signal.
 * Accepts complete on callback threads, so every change to the channel list takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using reform.core;

namespace reform
{
  public class Reformer
  {
    protected Reformer()
    {
      // Registers the unicast creator, so create accepts whatever type name that creator reports.
      sourceFactory_.AddCreator(new UnicastSourceCreator());
    }
    public static Reformer Singleton
    {
      get { return singleton_; }
    }
    public ChannelParser RemoteParser
    {
      get { return remoteParser_; }
      set { remoteParser_ = value; }
    }
    public Source create(string type, params string[] args)
    {
      // An unknown type name throws here before anything is recorded; otherwise AddSource arms the
      // source's first read.
      Source source = sourceFactory_.create(type,args);
      sources_.Add(source);
      sourceMonitor_.AddSource(source);
      return source;
    }
    public void close(Source target)
    {
      // The monitor throws for an unmonitored source, which leaves the list untouched.
      sourceMonitor_.RemoveSource(target);
      sources_.Remove(target);
    }
    public void link(Source fromSource, Source toSource)
    {
      sourceMonitor_.AddSourceMapping(fromSource,toSource);
    }
    public void link(Source fromSource, Format[] fromTypes,
                     Source toSource, Format toType)
    {
      throw new Exception("This functionality is not currently implemented.");
    }
    public void unlink(Source fromSource, Source toSource)
    {
      sourceMonitor_.RemoveSourceMapping(fromSource,toSource);      
    }
    public void unlink(Source fromSource, Format[] fromTypes,
                       Source toSource, Format toType)
    {
      throw new Exception("This functionality is not currently implemented.");
    }
    public List<Source> sources
    {
      get { return sources_; }
    }
    public List<Format> formats
    {
      get { return formats_; }
    }
    public void listen(int port)
    {
      channelListener_.AddListener(port,HandleAccept);
    }
    public void listen(int port, string iface)
    {
      channelListener_.AddListener(port,iface,HandleAccept);
    }
    public void deafen(int port)
    {
      channelListener_.RemoveListener(port);
    }
    public void open(int port, string host)
    {
      Socket socket = new Socket(AddressFamily.InterNetwork,
                                 SocketType.Stream,ProtocolType.Tcp);
      // Connect blocks until the connection is made and throws if it fails, so no channel is
      // recorded then.
      socket.Connect(host,port);
      // The parser reference is taken now, so a later RemoteParser assignment reaches only
      // channels created afterwards.
      lock (channels_) channels_.Add(new Channel(socket,remoteParser_,remoteSignal_));
    }
    public void close(Channel target)
    {
      target.Close();
      lock (channels_) channels_.Remove(target);
    }
    public void HandleAccept(IAsyncResult ar)
    {
      // The listener must pass itself as the async state when it begins accepting.
      TcpListener listener = (TcpListener)ar.AsyncState;
      try
      {
        Socket socket = listener.EndAcceptSocket(ar);
        lock (channels_) channels_.Add(new Channel(socket,remoteParser_,remoteSignal_));
      }
      catch (InvalidOperationException) { return; } // the port was deafened (closed or stopped)
      catch (SocketException) { } // this connection failed; the port takes the next one
      // Rearming after each accept, whether it succeeded or failed, keeps the port accepting
      // further connections.
      try { listener.BeginAcceptSocket(HandleAccept,listener); }
      catch (InvalidOperationException) { } // the port was deafened meanwhile
    }
    public List<Channel> channels
    {
      get { return channels_; }
    }
    public WaitHandle[] RemoteSignals
    {
      // Each call returns a new one-element array holding the single event that every channel
      // receives.
      get { return new WaitHandle[] { remoteSignal_ }; }
    }

    protected List<Source> sources_ = new List<Source> ();
    protected List<Format> formats_ = new List<Format> ();
    protected Factory<Source> sourceFactory_ = new Factory<Source>();
    protected SourceMonitor sourceMonitor_ = new SourceMonitor();
    protected List<Channel> channels_ = new List<Channel> ();
    protected ChannelListener channelListener_ = new ChannelListener();
    protected ChannelParser remoteParser_;
    protected AutoResetEvent remoteSignal_ = new AutoResetEvent(false);
    protected static Reformer singleton_ = new Reformer();
  }
}
