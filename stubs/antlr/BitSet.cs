// Stand-in for the ANTLR 2 C# runtime: the token sets of generated parsers.
namespace antlr.collections.impl
{
	public class BitSet
	{
		protected long[] bits_;

		public BitSet(long[] bits)
		{
			bits_ = bits;
		}

		public bool member(int el)
		{
			int word = el >> 6;
			return word < bits_.Length && (bits_[word] & (1L << (el & 63))) != 0;
		}
	}
}
