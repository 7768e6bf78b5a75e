using System;
using System.Xml.Serialization;

namespace Jalbevo
{
	public static partial class ALL_DEFINE
	{
        /// <summary>
        /// 储存的时间单位，一天
        /// </summary>
        public const long AD_STORE_TIME = TimeSpan.TicksPerDay;
        /// <summary>
        /// 广告奖励的蓝宝石
        /// </summary>
        public const uint AD_COIN = 2;
	}
}
