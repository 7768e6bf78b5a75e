using System;

namespace Jalbevo
{
	public static class RESET_TIME
	{
		/// <summary>
		/// 下一天的 00:00 基于 now 的数据
		/// </summary>
		/// <returns></returns>
		public static DateTime NextDay0000(DateTime now)
		{
			// Date drops the time of day, so any time on a given day maps to midnight of the next
			// day. The Kind of now is kept.
			return now.Date.AddDays(1);
		}		
	}
}
