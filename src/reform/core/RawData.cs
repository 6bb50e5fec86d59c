/*
 * Holds a fixed-size byte buffer together with a count of how many leading bytes are in use.
 */
using System.Net.Sockets;

namespace reform.core
{
	public class RawData
	{
	    /// <summary>
	    /// Number of valid bytes counted from the start of data_; Set replaces it and Append adds
	    /// to it.
	    /// </summary>
	    protected uint total_;
	    protected byte[] data_;
	    
	    public static readonly uint FILE = 4096; 				// 4KB
	    public static readonly uint ETHERNET = 1500;				// 1500B Ethernet
	    public static readonly uint DATAGRAM = 65535;			// 65535B Datagram
	    
        /// <summary>
        /// The default capacity is DATAGRAM, 65535 bytes.
        /// </summary>
        public RawData() 
        {
            data_ = new byte[DATAGRAM];
        }
        
        public RawData(uint length) 
        {
            data_ = new byte[length];
        }
	    
	    
        public void Set(byte[] data, uint total) 
        {
            for (uint i = 0; i < total; i++) {
                data_[i] = data[i];
            }
            total_ = total;
        }
        
        
        /// <summary>
        /// Copies after the current total: with total_ at 10 and total at 5, bytes land at indices
        /// 10 to 14 and total_ becomes 15. Going past the array's length throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Append(byte[] data, uint total) 
        {
            for (uint i = 0; i < total; i++) {
                data_[i + total_] = data[i];
            }
            total_ += total;
        }

	    
	    public uint Total { get { return total_; } set { total_ = value; } }
	    /// <summary>
	    /// Assigning a new array marks all of it as in use.
	    /// </summary>
	    public byte[] Data { get { return data_; } set { data_ = value; total_ = (uint)data_.Length; } }
	}
}
