using System;
using System.Net; //IPEndPoint
using System.Net.Sockets; //UdpClient

namespace reform
{
  public class UnicastSource : UdpClient, Source 
  {
    public UnicastSource(SourceMode mode)
    {
      mode_ = mode;
    }
    public UnicastSource(SourceMode mode, int port)
    {
      mode_ = mode;
    }
    public UnicastSource(SourceMode mode, int port, string iface)
    {
      mode_ = mode;
    }
  
    public void Read(RawData data)
    {
      if (mode_ == SourceMode.OUT) throw new SourceModeException (
                 "Attempt to read from an OUT source.");
      
      data.Data = this.Receive(ref sourceIP_);
      return;
    }
    public void Write(RawData data)
    {
      if (mode_ == SourceMode.IN) throw new SourceModeException (
                 "Attempt to write from an IN source.");
    }
    public void ActivateRead(AsyncCallback requestCallback)
    {
      this.BeginReceive(requestCallback,this);
    }
    public SourceMode Mode
    {
      get { return mode_; }
    }
    public IPEndPoint SourceIP
    {
      get { return sourceIP_; }
    }

    protected readonly SourceMode mode_;

    protected IPEndPoint sourceIP_;
  }
}
