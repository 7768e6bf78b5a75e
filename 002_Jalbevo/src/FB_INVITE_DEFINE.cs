/*
 * Exposes invite reward values read from XmlData _VALUE_ entries. Nums and Coins each look up a
 * fixed list of six ids, and CharacterXid looks up one id. Each getter calls GetData on every
 * access and builds a fresh result, and a missing entry yields 0.
 */
namespace Jalbevo
{
	public static class FB_INVITE_DEFINE
	{
		private const int m_TotalNum = 6;
		/// <summary>
		/// TotalNum is a constant and is not derived from the lengths of the id arrays.
		/// </summary>
		public static int TotalNum 
		{
			get{ return m_TotalNum; }
		} 

		private static readonly uint[] NumXid = {501, 502, 503, 504, 505, 506};

		private static readonly uint[] CoinXid = {511, 512, 513, 514, 515, 516};

		private static readonly uint CharXid = 500;

        
		public static int[] Nums
		{
			get
			{
				int[] result = new int[NumXid.Length];
				for (int i = 0; i < NumXid.Length; i++)
				{
					_VALUE_ data = XmlData<uint, _VALUE_>.GetData(NumXid[i]);
					result[i] = data == null ? 0 : data.value;
				}
				return result;
			}
		}

		public static int[] Coins 
		{
			get
			{
				int[] result = new int[CoinXid.Length];
				for (int i = 0; i < CoinXid.Length; i++)
				{
					_VALUE_ data = XmlData<uint, _VALUE_>.GetData(CoinXid[i]);
					result[i] = data == null ? 0 : data.value;
				}
				return result;
			}
		}

		public static uint CharacterXid
		{
			get
			{
				_VALUE_ data = XmlData<uint, _VALUE_>.GetData(CharXid);
				return (uint)(data == null ? 0 : data.value);
			}
		}
	}
}
