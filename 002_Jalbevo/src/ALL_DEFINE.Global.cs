namespace Jalbevo
{
	// 只提供全局使用的常量，如果非全局的请在各自类文件中标记。
	public static partial class ALL_DEFINE
	{
		// 战斗中展示的玩家排名数量标准
		public const int LAST_BATTLE_PLAYERS_NUM = 20;
        /// <summary>
        /// This is readonly rather than const, so other assemblies read the current value at run
        /// time instead of a copy baked in at compile time.
        /// </summary>
        public static readonly int CHARACTER_AD_CD = 10;

		/// <summary>
		/// 自定义字符最大长度 -- 比如聊天输入等
		/// </summary>
		public const int MAX_STRING_LENGTH = 1000; 
        /// <summary>
        /// 账号用户
        /// </summary>
        public static readonly uint[] CREATE_ROLE_CHARACTER = new uint[]{302u, 303u, 304u};
        /// <summary>
        /// bossXid
        /// </summary>
        public static readonly uint CREATE_ROLE_BOSS = 301u;
        /// <summary>
        /// charImageXid
        /// </summary>
        public static readonly uint   CB_FB_CHARACTER = 300u;

        /// <summary>
        /// 名称字符数
        /// </summary>
        public const int NAME_BYTE_MAX = 16;

		/// <summary>
		/// 账号密码最小位数
		/// </summary>
		public const int ACCOUNT_PASSWORD_MIN = 8;


		/// <summary>
		/// 账号密码最大位数
		/// </summary>
		public const int ACCOUNT_PASSWORD_MAX = 15;

		/// <summary>
		/// 最大邀请好友数量
		/// </summary>
		public const int MAX_FRIEND_INVITE_NUM = 50;


		/// <summary>
		/// 最大好友数量
		/// </summary>
		public const int MAX_FRIEND_NUM = 250;

		// 工程名称
		public const string PROJECT_NAME = @"dcm";
		// 工程版本
		public const string PROJECT_VERSION = "1.0";
	}
}
