/*
 * Declares a data endpoint that reads into RawData, either blocking or through an asynchronous
 * callback, writes RawData, and reports its direction.
 */
using System;

namespace reform.core
{
	public interface Source
	{		
        void Read(RawData data, IAsyncResult ar, AsyncCallback requestCallback);
        void Read(RawData data);
        
        void Write(RawData data);
        
        void ActivateRead(AsyncCallback requestCallback);
        void Close();
        
        string Description();
        
        SourceMode Mode { get; }
	}
	
	
	public enum SourceMode
	{
		IN, OUT, INOUT
	}	
}
