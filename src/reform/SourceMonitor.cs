/*
 * Forwards data between sources, with each monitored source mapped to the list of sources that its
 * reads are written to. Adding a source arms an asynchronous read whose callback, HandleRead,
 * takes the received datagram, lets the source rearm, and writes the data to every mapped
 * destination. Map changes and forwarding share one lock, so a source's mappings cannot change
 * while its data is being forwarded.
 */
using System;
using System.Collections.Generic; //Dictionary
using System.Net; //IPEndPoint
using System.Net.Sockets; //SocketException
using reform.core;

namespace reform
{
  public class SourceMonitor
  {
    public void AddSource(Source source)
    {
      if (sourcemap_.ContainsKey(source)) 
        throw new Exception("Source is already monitored");
      lock (sourcemap_) sourcemap_.Add(source,new List<Source>());
      // The read is armed only after the entry exists, so the first callback finds it.
      source.ActivateRead(HandleRead);
    }
    public void RemoveSource(Source source)
    {
      if (!sourcemap_.ContainsKey(source)) 
        throw new Exception("Target source does not exist");
      lock (sourcemap_) sourcemap_.Remove(source);
    }
    public void AddSourceMapping(Source fromSource,Source toSource)
    {
      if (!sourcemap_.ContainsKey(fromSource)) 
        throw new Exception("Target source does not exist");
      if (toSource.Mode == SourceMode.IN) throw new SourceModeException (
                 "Attempt to write from an IN source.");
      // A destination added twice is written twice per read, and RemoveSourceMapping drops only
      // one occurrence.
      lock (sourcemap_) sourcemap_[fromSource].Add(toSource);
    }
    public void RemoveSourceMapping(Source fromSource,Source toSource)
    {
      if (!sourcemap_.ContainsKey(fromSource)) 
        throw new Exception("Target source does not exist");
      lock (sourcemap_) sourcemap_[fromSource].Remove(toSource);      
    }
    public void HandleRead(IAsyncResult ar)
    {
      Source source;
      bool validSource = false;
      // Starts empty because Read replaces its array with the received datagram.
      RawData data = new RawData(0);

      // Only UnicastSource state is handled; any other state leaves validSource false, so nothing
      // is forwarded.
      if (ar.AsyncState is UnicastSource)
      {
        UnicastSource state = (UnicastSource)ar.AsyncState;
        try { state.Read(data, ar, HandleRead); }
        catch (SocketException) { return; } // nothing was read; the next read is armed
        catch (ObjectDisposedException) { return; } // the source was closed
        source = state;
        validSource = true;
      }
      else { source = null; }
      
      lock (sourcemap_)
      if (validSource && sourcemap_.ContainsKey(source)) // a removed source may have had a read pending
      {
        foreach (Source destSource in sourcemap_[source])
        { 
          destSource.Write(data);
        }
      }
    }

    protected Dictionary<Source,List<Source>> 
            sourcemap_ = new Dictionary<Source,List<Source>>();
  }
}
