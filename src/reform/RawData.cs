/*
 * Byte buffer that carries data between sources, with Total counting the valid leading bytes,
 * which are the bytes UnicastSource.Write sends.
 */
namespace reform
{
  public class RawData : Format
  {
    public RawData()
    {
      data_ = new byte[DATAGRAM];
    }
    public RawData(uint length) 
    {
      data_ = new byte[length];
    }
    public static readonly uint FILE = 4096,
                                ETHERNET = 1500, 
                                DATAGRAM = 65535;
    private void Set(byte[] data, uint total)
    {
      for(uint itr=0; itr<total; itr++)
      { 
        data_[itr]=data[itr];
      }
      total_=total;
    }
    private void Append(byte[] data, uint total)
    {
      for(uint itr=0; itr<total; itr++)
      {
        // Appends after the current valid bytes, so data_ must have room for total_ plus total
        // bytes or the indexing throws.
        data_[total_+itr]=data[itr];
      }
      total_+=total;
    }
    
    public uint Total
    {
      get { return total_; }
      set { total_ = value; }
    }
    public byte[] Data
    {
      get { return data_; }
      // Assigning a new array marks all of it valid, so Total becomes its full length.
      set { data_ = value; total_ = (uint)data_.Length; }
    }

    protected uint total_;
    protected byte[]  data_;
  }
}
