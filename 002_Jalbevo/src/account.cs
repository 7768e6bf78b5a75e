#pragma warning disable 1591		// XML 주석 누락에 대한 경고를 표시 안합니다.
#pragma warning disable 0219		// 사용되지 않는 변수 경고를 표시 안합니다.

using System;
using System.Text;
using UnityEngine;
 
namespace Jalbevo
{
	// [계정] - [게임 초기화]						db_system_account_reset_data
	///	<summary>	System.account.reset	SQL 스토어
	///				
	///				[설    명]	[게임 초기화]	
	/// </summary>
	[SQL("account")]
	public class  DB_ACCOUNT_RESET_DATA : DB_DATA
	{
		/// <summary>은하 아이디</summary>
		public	Int64	 aid;
		/// <summary>튜토리얼 플래그</summary>
		public	String	 tutorial = string.Empty;
		/// <summary>튜토리얼 스킵 플래그</summary>
		public	Boolean	 skip_tutorial;
		/// <summary>어드벤쳐 이용권</summary>
		public	int	 ticket;
		/// <summary>어드벤쳐 이용권 갱신 시간</summary>
		public	DateTime	 ticket_reset;
		/// <summary>로그인 시간</summary>
		public	DateTime	 login_time;
		/// <summary>로그인 ip</summary>
		public	String	 login_ip = string.Empty;
		/// <summary>로그인 국가</summary>
		public	String	 login_country = string.Empty;
		/// <summary>보너스 플래그</summary>
		public	UInt32	 bypass;
		/// <summary>프랜드 선물 보낸 횟수</summary>
		public	int	 friend_gift_send;
		/// <summary>프랜드 선물 받은 횟수</summary>
		public	int	 friend_gift_get;
		/// <summary>선물 초기화 시간</summary>
		public	DateTime	 friend_gift_reset;
		/// <summary>페이스북 프랜드 초대 횟수</summary>
		public	int	 fb_invite_num;
		/// <summary>페이스북 프랜드 초대 초기화 시간</summary>
		public	DateTime	 fb_invite_reset;
		/// <summary>수행중인 퀘스트 번호 리스트</summary>
		public	int	 quest_active;
		/// <summary>퀘스트 초기화 시간</summary>
		public	DateTime	 quest_reset;
		/// <summary>전체 퀘스트 포인트</summary>
		public	int	 quest_totalpoint;
		/// <summary>쿠폰 구매로 획득한 퀘스트 포인트</summary>
		public	int	 quest_purchase_point;
		/// <summary>쿠폰 사용으로 소비된 퀘스트 포인트</summary>
		public	int	 quest_costpoint;
		/// <summary>퀘스트 수행 점수</summary>
		public	int	 quest_score;
		/// <summary>플레이어로서 공유에게 잡힌 횟수</summary>
		public	int	 quest_as_player;
		/// <summary>보스로서 공유를 잡은 횟수</summary>
		public	int	 quest_as_boss;
		/// <summary>배틀에서 승리</summary>
		public	int	 quest_win_battle;
		/// <summary>배틀을 완주</summary>
		public	int	 quest_finish_battle;
		/// <summary>광고를 확인</summary>
		public	int	 quest_advertise;
		/// <summary>플레이어: 불길 충전</summary>
		public	int	 quest_take_fire;
		/// <summary>플레이어: 물 충전</summary>
		public	int	 quest_take_water;
		/// <summary>플레이어: 바람 충전</summary>
		public	int	 quest_take_leaf;
		/// <summary>플레이어: 부활중</summary>
		public	int	 quest_reviving;
		/// <summary>플레이어: 부활함</summary>
		public	int	 quest_revived;
		/// <summary>보스: 적 사살</summary>
		public	int	 quest_kill_monster;
		/// <summary>보스: 보스 사살</summary>
		public	int	 quest_kill_boss;
		/// <summary>보스: 체류중</summary>
		public	int	 quest_stoning;
		/// <summary>보스: 체류시간 3분 체크</summary>
		public	int	 quest_stoned;
		/// <summary>페이스북 프랜드 초대</summary>
		public	int	 quest_fb_invite;
		/// <summary>3분 체류 스크린숏</summary>
		public	int	 quest_screen_shot;
		/// <summary>플레이어 VS 플레이어 대전</summary>
		public	int	 quest_vs_battle;
		/// <summary>이라이라보</summary>
		public	int	 quest_irairabou;
		/// <summary>이라이라보</summary>
		public	int	 quest_irairabou_perfect;
        	
		/// <summary>
		/// String fields start empty, and all numbers, flags and times start at their type
		/// defaults.
		/// </summary>
		public DB_ACCOUNT_RESET_DATA()
		{
			
		}
		/// <summary>
		/// This reads the whole record, base fields included, from the unpacker's current position.
		/// </summary>
		public DB_ACCOUNT_RESET_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		/// <summary>
		/// Field initializers run before this body, so string fields start as string.Empty. Any
		/// field missing from the text keeps that value or its type default.
		/// </summary>
		public DB_ACCOUNT_RESET_DATA(String p)
		{
			this.Parse(p);
		}
		/// <summary>
		/// The binary form has no field tags or count. Unpack reads the fields back strictly in
		/// this order and with these types. Any field added, removed or retyped here must change
		/// Unpack the same way, and data packed before such a change will not read back correctly.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.tutorial);
			packer.Write(this.skip_tutorial);
			packer.Write(this.ticket);
			packer.Write(this.ticket_reset);
			packer.Write(this.login_time);
			packer.Write(this.login_ip);
			packer.Write(this.login_country);
			packer.Write(this.bypass);
			packer.Write(this.friend_gift_send);
			packer.Write(this.friend_gift_get);
			packer.Write(this.friend_gift_reset);
			packer.Write(this.fb_invite_num);
			packer.Write(this.fb_invite_reset);
			packer.Write(this.quest_active);
			packer.Write(this.quest_reset);
			packer.Write(this.quest_totalpoint);
			packer.Write(this.quest_purchase_point);
			packer.Write(this.quest_costpoint);
			packer.Write(this.quest_score);
			packer.Write(this.quest_as_player);
			packer.Write(this.quest_as_boss);
			packer.Write(this.quest_win_battle);
			packer.Write(this.quest_finish_battle);
			packer.Write(this.quest_advertise);
			packer.Write(this.quest_take_fire);
			packer.Write(this.quest_take_water);
			packer.Write(this.quest_take_leaf);
			packer.Write(this.quest_reviving);
			packer.Write(this.quest_revived);
			packer.Write(this.quest_kill_monster);
			packer.Write(this.quest_kill_boss);
			packer.Write(this.quest_stoning);
			packer.Write(this.quest_stoned);
			packer.Write(this.quest_fb_invite);
			packer.Write(this.quest_screen_shot);
			packer.Write(this.quest_vs_battle);
			packer.Write(this.quest_irairabou);
			packer.Write(this.quest_irairabou_perfect);
		}
		/// <summary>
		/// Base fields come first, mirroring Pack. The unpacker must be positioned at the start of
		/// this record.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.tutorial = unpacker.ReadString();
			this.skip_tutorial = unpacker.ReadBoolean();
			this.ticket = unpacker.ReadInt32();
			this.ticket_reset = unpacker.ReadDateTime();
			this.login_time = unpacker.ReadDateTime();
			this.login_ip = unpacker.ReadString();
			this.login_country = unpacker.ReadString();
			this.bypass = unpacker.ReadUInt32();
			this.friend_gift_send = unpacker.ReadInt32();
			this.friend_gift_get = unpacker.ReadInt32();
			this.friend_gift_reset = unpacker.ReadDateTime();
			this.fb_invite_num = unpacker.ReadInt32();
			this.fb_invite_reset = unpacker.ReadDateTime();
			this.quest_active = unpacker.ReadInt32();
			this.quest_reset = unpacker.ReadDateTime();
			this.quest_totalpoint = unpacker.ReadInt32();
			this.quest_purchase_point = unpacker.ReadInt32();
			this.quest_costpoint = unpacker.ReadInt32();
			this.quest_score = unpacker.ReadInt32();
			this.quest_as_player = unpacker.ReadInt32();
			this.quest_as_boss = unpacker.ReadInt32();
			this.quest_win_battle = unpacker.ReadInt32();
			this.quest_finish_battle = unpacker.ReadInt32();
			this.quest_advertise = unpacker.ReadInt32();
			this.quest_take_fire = unpacker.ReadInt32();
			this.quest_take_water = unpacker.ReadInt32();
			this.quest_take_leaf = unpacker.ReadInt32();
			this.quest_reviving = unpacker.ReadInt32();
			this.quest_revived = unpacker.ReadInt32();
			this.quest_kill_monster = unpacker.ReadInt32();
			this.quest_kill_boss = unpacker.ReadInt32();
			this.quest_stoning = unpacker.ReadInt32();
			this.quest_stoned = unpacker.ReadInt32();
			this.quest_fb_invite = unpacker.ReadInt32();
			this.quest_screen_shot = unpacker.ReadInt32();
			this.quest_vs_battle = unpacker.ReadInt32();
			this.quest_irairabou = unpacker.ReadInt32();
			this.quest_irairabou_perfect = unpacker.ReadInt32();
		}
        /// <summary>
        /// The text form is "{", then the base fields, then every field followed by ",". For
        /// example, aid 7 and tutorial "abc" begin as "{&lt;base&gt;7,abc,".
        /// </summary>
        public override void Append(StringBuilder builder)
        {
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.tutorial);
			builder.Append(",");
			builder.Append(this.skip_tutorial);
			builder.Append(",");
			builder.Append(this.ticket);
			builder.Append(",");
			builder.Append(this.ticket_reset);
			builder.Append(",");
			builder.Append(this.login_time);
			builder.Append(",");
			builder.Append(this.login_ip);
			builder.Append(",");
			builder.Append(this.login_country);
			builder.Append(",");
			builder.Append(this.bypass);
			builder.Append(",");
			builder.Append(this.friend_gift_send);
			builder.Append(",");
			builder.Append(this.friend_gift_get);
			builder.Append(",");
			builder.Append(this.friend_gift_reset);
			builder.Append(",");
			builder.Append(this.fb_invite_num);
			builder.Append(",");
			builder.Append(this.fb_invite_reset);
			builder.Append(",");
			builder.Append(this.quest_active);
			builder.Append(",");
			builder.Append(this.quest_reset);
			builder.Append(",");
			builder.Append(this.quest_totalpoint);
			builder.Append(",");
			builder.Append(this.quest_purchase_point);
			builder.Append(",");
			builder.Append(this.quest_costpoint);
			builder.Append(",");
			builder.Append(this.quest_score);
			builder.Append(",");
			builder.Append(this.quest_as_player);
			builder.Append(",");
			builder.Append(this.quest_as_boss);
			builder.Append(",");
			builder.Append(this.quest_win_battle);
			builder.Append(",");
			builder.Append(this.quest_finish_battle);
			builder.Append(",");
			builder.Append(this.quest_advertise);
			builder.Append(",");
			builder.Append(this.quest_take_fire);
			builder.Append(",");
			builder.Append(this.quest_take_water);
			builder.Append(",");
			builder.Append(this.quest_take_leaf);
			builder.Append(",");
			builder.Append(this.quest_reviving);
			builder.Append(",");
			builder.Append(this.quest_revived);
			builder.Append(",");
			builder.Append(this.quest_kill_monster);
			builder.Append(",");
			builder.Append(this.quest_kill_boss);
			builder.Append(",");
			builder.Append(this.quest_stoning);
			builder.Append(",");
			builder.Append(this.quest_stoned);
			builder.Append(",");
			builder.Append(this.quest_fb_invite);
			builder.Append(",");
			builder.Append(this.quest_screen_shot);
			builder.Append(",");
			builder.Append(this.quest_vs_battle);
			builder.Append(",");
			builder.Append(this.quest_irairabou);
			builder.Append(",");
			builder.Append(this.quest_irairabou_perfect);
			// The last field also carries a ',' before '}', so every field is written the same
			// way.
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Parsing is positional. Each field is read only while the next character is not '}', so a
		/// shorter text leaves the later fields at their current values. A field added or removed
		/// anywhere but the end shifts every field after it.
		/// </summary>
		public override void Parse(String p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
            // This steps past the '{' found above before the base fields are read. If the text has
            // no '{', offset ends one past the end and none of this class's field reads run.
            ++offset;			base.Parse(p, ref offset);
			// Each read moves offset past the value it consumed, so the order of these lines must
			// match Append exactly.
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<Int64>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.tutorial = Utility.Parse(p, ref offset);
			// Append writes a Boolean as "True" or "False", which bool.Parse accepts.
			if (offset < p.Length && p[offset] != '}') this.skip_tutorial = Utility.Parse<Boolean>(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.ticket = Utility.Parse<int>(p, int.Parse, ref offset);
			// A DateTime is appended with its default ToString and read back with DateTime.Parse,
			// and both use the current culture. The text form only round-trips when it is written
			// and read under the same culture settings.
			if (offset < p.Length && p[offset] != '}') this.ticket_reset = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.login_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.login_ip = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.login_country = Utility.Parse(p, ref offset);
			// bypass is unsigned on every path: UInt32 in Pack, ReadUInt32 in Unpack and
			// uint.Parse here. Keep all three in step if its type changes.
			if (offset < p.Length && p[offset] != '}') this.bypass = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friend_gift_send = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friend_gift_get = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friend_gift_reset = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.fb_invite_num = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.fb_invite_reset = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_active = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_reset = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_totalpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_purchase_point = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_costpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_score = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_as_player = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_as_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_win_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_finish_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_advertise = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_take_fire = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_take_water = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_take_leaf = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_reviving = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_revived = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_kill_monster = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_kill_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_stoning = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_stoned = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_fb_invite = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_screen_shot = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_vs_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_irairabou_perfect = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset;
            // The loop above skips any extra trailing fields up to '}', and this step moves past
            // it. A caller reading several records from one string therefore starts at the next
            // record.
            ++offset;
		}
	} // class DB_ACCOUNT_RESET_DATA
	
}


namespace Jalbevo
{
	// [계정] - [보고서]						db_report_data
	///	<summary>	System.account.report	SQL 스토어
	///				사용자계정 보고서 데이터 스토어
	///				
	///				[설    명]	[보고서]	
	/// </summary>
	[SQL("account")]
	public class  DB_REPORT_DATA : DB_DATA
	{
		/// <summary>사용자 이름</summary>
		public	String	 name = string.Empty;
		/// <summary>사용자 국가</summary>
		public	UInt32	 country;
		/// <summary>사용자 최고 랭킹</summary>
		public	int	 max_rank;
		/// <summary>사용자 이번 랭킹</summary>
		public	int	 this_rank;
		/// <summary>사용자 지난 랭킹</summary>
		public	int	 last_rank;
		/// <summary>얻은 점수</summary>
		public	int	 score;
		/// <summary>플레이한 캐릭터</summary>
		public	UInt32	 play_character;
		/// <summary>플레이한 보스</summary>
		public	UInt32	 play_boss;
		/// <summary>준비중인 캐릭터. 로딩 씬에서 썸네일 생성을 위해 사용</summary>
		[SkipSQL]
		public	UInt32	 charXid;
		/// <summary>이번 게임으로 획득한 코인양</summary>
		[SkipSQL]
		public	int	 addCoin;
		/// <summary>이번 게임으로 획득한 점수</summary>
		[SkipSQL]
		public	int	 addScore;
		/// <summary>이번 게임으로 MVP?</summary>
		[SkipSQL]
		public	Boolean	 mvp;
        	
		public DB_REPORT_DATA()
		{
			
		}
		public DB_REPORT_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		public DB_REPORT_DATA(String p)
		{
			this.Parse(p);
		}
		/// <summary>
		/// Field order here is the binary layout Unpack expects. Reorder both together or neither.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.name);
			packer.Write(this.country);
			packer.Write(this.max_rank);
			packer.Write(this.this_rank);
			packer.Write(this.last_rank);
			packer.Write(this.score);
			packer.Write(this.play_character);
			packer.Write(this.play_boss);
			// charXid, addCoin, addScore and mvp carry [SkipSQL] but are still packed, appended
			// and parsed. They are part of the binary and text layout like every other field.
			packer.Write(this.charXid);
			packer.Write(this.addCoin);
			packer.Write(this.addScore);
			packer.Write(this.mvp);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.name = unpacker.ReadString();
			this.country = unpacker.ReadUInt32();
			this.max_rank = unpacker.ReadInt32();
			this.this_rank = unpacker.ReadInt32();
			this.last_rank = unpacker.ReadInt32();
			this.score = unpacker.ReadInt32();
			this.play_character = unpacker.ReadUInt32();
			this.play_boss = unpacker.ReadUInt32();
			this.charXid = unpacker.ReadUInt32();
			this.addCoin = unpacker.ReadInt32();
			this.addScore = unpacker.ReadInt32();
			this.mvp = unpacker.ReadBoolean();
		}
        public override void Append(StringBuilder builder)
        {
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.name);
			builder.Append(",");
			builder.Append(this.country);
			builder.Append(",");
			builder.Append(this.max_rank);
			builder.Append(",");
			builder.Append(this.this_rank);
			builder.Append(",");
			builder.Append(this.last_rank);
			builder.Append(",");
			builder.Append(this.score);
			builder.Append(",");
			builder.Append(this.play_character);
			builder.Append(",");
			builder.Append(this.play_boss);
			builder.Append(",");
			builder.Append(this.charXid);
			builder.Append(",");
			builder.Append(this.addCoin);
			builder.Append(",");
			builder.Append(this.addScore);
			builder.Append(",");
			builder.Append(this.mvp);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// The same positional rules apply here. A text that ends early leaves the later fields,
		/// including the four [SkipSQL] ones, at their current values.
		/// </summary>
		public override void Parse(String p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.name = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.country = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.max_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.this_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.last_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.score = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.play_character = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.play_boss = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.charXid = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.addCoin = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.addScore = Utility.Parse<int>(p, int.Parse, ref offset);
			// mvp round-trips as "True"/"False" through Append and bool.Parse.
			if (offset < p.Length && p[offset] != '}') this.mvp = Utility.Parse<Boolean>(p, bool.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
		}
	} // class DB_REPORT_DATA
	
}


namespace Jalbevo
{
	// [계정] - [은하 아이디]						db_aid_data
	///	<summary>	System.account.aid			SQL 스토어
	///				
	///				[설    명]	[은하 아이디]	
	/// </summary>
	[SQL("account")]
	public class  DB_AID_DATA : DB_DATA
	{
		/// <summary>은하 아이디</summary>
		public	Int64	 aid;
        	
		public DB_AID_DATA()
		{
			
		}
		public DB_AID_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		public DB_AID_DATA(String p)
		{
			this.Parse(p);
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
		}
        public override void Append(StringBuilder builder)
        {
			builder.Append("{");
			base.Append(builder);
			// aid is a signed 64-bit value on every path: Int64 in Pack, ReadInt64 in Unpack and
			// long.Parse in Parse.
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Only aid follows the base fields. If the text closes right after them, aid keeps its
		/// current value, which is 0 after the string constructor.
		/// </summary>
		public override void Parse(String p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<Int64>(p, long.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
		}
	} // class DB_AID_DATA
	
}


namespace Jalbevo
{
	// [계정] - [은하 아이디 + 이름]						db_aid_name_data
	///	<summary>	System.account.aid_name			SQL 스토어
	///				사용자 이름 존재유무 체크를 위한 스토어
	///				
	///				[설    명]	[은하 아이디 + 이름]	
	/// </summary>
	[SQL("account")]
	public class  DB_AID_NAME_DATA : DB_DATA
	{
		/// <summary>은하 아이디</summary>
		public	Int64	 aid;
		/// <summary>사용자 이름</summary>
		public	String	 name = string.Empty;
        	
		public DB_AID_NAME_DATA()
		{
			
		}
		public DB_AID_NAME_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		public DB_AID_NAME_DATA(String p)
		{
			this.Parse(p);
		}
		/// <summary>
		/// aid must come before name here, and in Unpack, Append and Parse alike.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.name);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.name = unpacker.ReadString();
		}
        public override void Append(StringBuilder builder)
        {
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.name);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Reads aid, then name. If the text ends after aid, name keeps its current value, which is
		/// string.Empty after the string constructor.
		/// </summary>
		public override void Parse(String p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<Int64>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.name = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
		}
	} // class DB_AID_NAME_DATA
	
}


namespace Jalbevo
{
	// [계정] - [은하 아이디 + 페이스북 유저 고유번호]						db_aid_fbuid_data
	///	<summary>	System.account.aid_fbuid			SQL 스토어
	///				
	///				[설    명]	[은하 아이디 + 페이스북 유저 고유번호]	
	/// </summary>
	[SQL("account")]
	public class  DB_AID_FBUID_DATA : DB_DATA
	{
		/// <summary>은하 아이디</summary>
		public	Int64	 aid;
		/// <summary>페이스북 유저 고유번호</summary>
		public	String	 fb_uid = string.Empty;
        	
		public DB_AID_FBUID_DATA()
		{
			
		}
		public DB_AID_FBUID_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		public DB_AID_FBUID_DATA(String p)
		{
			this.Parse(p);
		}
		/// <summary>
		/// aid comes before fb_uid; Unpack, Append and Parse follow the same order.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.fb_uid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.fb_uid = unpacker.ReadString();
		}
        public override void Append(StringBuilder builder)
        {
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.fb_uid);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(String p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<Int64>(p, long.Parse, ref offset);
			// fb_uid stays text on every path (string write, ReadString, Utility.Parse) and is
			// never converted to a number.
			if (offset < p.Length && p[offset] != '}') this.fb_uid = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
		}
	} // class DB_AID_FBUID_DATA
	
}
