namespace DorviLin.Licensing.Helpers
{
	#region "Imports"


	#endregion

	internal sealed partial class MurmurHash
	{
		const uint m = 0x5bd1e995;
		const int r = 24;

		/// <summary>
		/// Uses a fixed seed, so equal input bytes always give the same hash.
		/// </summary>
		public static uint Hash(byte[] data)
		{
			return Hash(data, 0xC58F1A7B);
		}
	}
}
