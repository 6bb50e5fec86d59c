/*
 * UDP endpoint usable as a Source and restricted by its mode: IN only reads, OUT only writes and
 * INOUT does both. Constructors taking a port or local endpoint bind it for receiving, and those
 * taking iface resolve a fixed destination for every Write. Asynchronous reads pass the client
 * itself as state, which SourceMonitor.HandleRead relies on to complete and rearm them.
 */
using System;
using System.Net; //IPEndPoint
using System.Net.Sockets; //UdpClient
using reform.core;

namespace reform
{
  public class UnicastSource : UdpClient, Source 
  {
    public UnicastSource(SourceMode mode)
    {
      mode_ = mode;
    }
    public UnicastSource(SourceMode mode, int port) : base(port)
    {
      mode_ = mode;
    }
    public UnicastSource(SourceMode mode, IPEndPoint localEP) : base(localEP)
    {
      mode_ = mode;
    }
    public UnicastSource(SourceMode mode, string iface, int port)
    {
      mode_ = mode;
      destination_ = Destination(iface, port);
    }
    public UnicastSource(SourceMode mode, int port, string iface,
                         int destPort) : base(port)
    {
      mode_ = mode;
      destination_ = Destination(iface, destPort);
    }
    public UnicastSource(SourceMode mode, IPEndPoint localEP, string iface,
                         int destPort) : base(localEP)
    {
      mode_ = mode;
      destination_ = Destination(iface, destPort);
    }
  
    public void Read(RawData data)
    {
      if (mode_ == SourceMode.OUT) throw new SourceModeException (
                 "Attempt to read from an OUT source.");
      
      // Blocks until a datagram arrives and sets sourceIP_ to its sender.
      data.Data = this.Receive(ref sourceIP_);
    }
    public void Read(RawData data, IAsyncResult ar,
                     AsyncCallback requestCallback)
    {
      // Any exception from EndReceive still reaches the caller after the rearm.
      try { data.Data = this.EndReceive(ar, ref sourceIP_); }
      finally { this.BeginReceive(requestCallback,this); } // read on after a failed receive
    }
    public void Write(RawData data)
    {
      if (mode_ == SourceMode.IN) throw new SourceModeException (
                 "Attempt to write from an IN source.");
      // Sends only the first Total bytes, to the destination fixed at construction.
      this.Send(data.Data, (int)data.Total, destination_);
    }
    public void ActivateRead(AsyncCallback requestCallback)
    {
      if (mode_ == SourceMode.OUT) return; // an OUT source has no port to read
      this.BeginReceive(requestCallback,this);
    }
    public string Description()
    {
      // IN shows the local endpoint, OUT shows the destination, and INOUT shows both.
      string desc = "unicast " + mode_.ToString().ToLower();
      if (mode_ != SourceMode.OUT) desc += " " + Client.LocalEndPoint;
      if (mode_ != SourceMode.IN) desc += " to " + destination_;
      return desc;
    }
    public SourceMode Mode
    {
      get { return mode_; }
    }
    public IPEndPoint SourceIP
    {
      get { return sourceIP_; }
    }

    protected static IPEndPoint Destination(string iface, int port)
    {
      // Uses the first address that the DNS lookup returns for iface.
      return new IPEndPoint(Dns.GetHostAddresses(iface)[0], port);
    }

    protected readonly SourceMode mode_;
    protected readonly IPEndPoint destination_;

    /// <summary>
    /// Every receive overwrites this, so SourceIP gives the sender of the latest datagram.
    /// </summary>
    protected IPEndPoint sourceIP_;
  }
}
