/*
 * Contract for data endpoints: blocking read, write, asynchronous read arming, and a direction
 * given by SourceMode.
 */
using System;

namespace reform
{
  public interface Source
  {
    void Read(RawData data);
    void Write(RawData data);
    void ActivateRead(AsyncCallback requestCallback);

    SourceMode Mode
    {
      get;
    }
  }
  
  public enum SourceMode 
  {
    IN   = 0,
    OUT  = 1,
    INOUT= 2
  };
}
