namespace DorviLin.Licensing.Helpers
{
	internal sealed partial class MurmurHash
	{
		/// <summary>
		/// MurmurHash2 (32 bit); the data is read as little-endian 4-byte blocks.
		/// </summary>
		public static uint Hash(byte[] data, uint seed)
		{
			int length = data.Length;
			uint h = seed ^ (uint)length;
			int i = 0;

			for (; length - i >= 4; i += 4)
			{
				uint k = (uint)(data[i] | data[i + 1] << 8 | data[i + 2] << 16 | data[i + 3] << 24);
				k *= m;
				k ^= k >> r;
				k *= m;
				h *= m;
				h ^= k;
			}

			switch (length - i)
			{
				case 3:
					h ^= (uint)data[i + 2] << 16;
					goto case 2;
				case 2:
					h ^= (uint)data[i + 1] << 8;
					goto case 1;
				case 1:
					h ^= data[i];
					h *= m;
					break;
			}

			h ^= h >> 13;
			h *= m;
			h ^= h >> 15;
			return h;
		}
	}
}
