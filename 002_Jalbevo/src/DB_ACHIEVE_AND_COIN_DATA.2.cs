/*
 * Holds one account's coin balances and play-statistics counters as public fields, and converts
 * them to and from two formats: a binary stream through Pack and Unpack, and a brace-delimited,
 * comma-separated text form through Append and Parse. Each of the four methods handles the DB_DATA
 * base part first and then the fields of this class in one fixed order. Because both formats are
 * positional, the order must match across all four methods, or values land in the wrong fields.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Jalbevo
{
/// <summary>
/// The SQL attribute names the database this record type belongs to; the serialization code below
/// does not read it.
/// </summary>
[SQL("account")] // 接続先DB
public class DB_ACHIEVE_AND_COIN_DATA : DB_DATA
{
    /// <summary>
    /// aid is the only 64-bit field. It is written and read as Int64, while every other field goes
    /// through the stream as Int32.
    /// </summary>
    public long aid;                    // アカウントID
    public int point;                   // コイン
    public int freepoint;               // 無料コイン
    public int totalpoint;              // トータル取得コイン数
    public int total_purchase_point;    // トータル購入コイン数
    public int costpoint;               // トータル消費コイン数
    public int quest_totalpoint;        // クエストでの取得トータルコイン数(決済含まず)
    public int quest_purchase_point;    // クエストでの取得購入コイン数
    public int quest_costpoint;         // クエストで消費したコイン数
    public int score;                   // スコア
    public int total_as_player;         // プレイヤーとして参加した数
    public int total_as_boss;           // ボスとして参加した数
    public int total_win_battle;        // 勝った数
    public int total_finish_battle;     // クリアした数
    public int total_advertise;         // 動画広告を見た回数
    /// <summary>
    /// These counters have no description of their own. Like the fields above them, they take part
    /// in all four conversions at their declared position.
    /// </summary>
    public int total_take_fire;
    public int total_take_water;
    public int total_take_leaf;
    public int total_reviving;
    public int total_revived;
    public int total_kill_monster;
    public int total_kill_boss;
    public int total_stoning;
    public int total_stoned;
    public int total_fb_invite;
    public int total_screen_shot;
    public int total_vs_battle;
    public int total_irairabou;
    public int best_irairabou;
    public int total_irairabou_perfect;
    public int best_collect_coin;

    /// <summary>
    /// Leaves every field at its default of zero, for callers that fill the fields themselves.
    /// </summary>
    public DB_ACHIEVE_AND_COIN_DATA() {
    }
    /// <summary>
    /// Reads the base part and then every field from the stream's current position, so the stream
    /// must sit at the start of a record written by Pack.
    /// </summary>
    public DB_ACHIEVE_AND_COIN_DATA(BinaryUnpacker unpacker) {
        Unpack(unpacker);
    }

    /// <summary>
    /// Builds the record from text through the single-argument Parse overload, which is not defined
    /// in this class.
    /// </summary>
    public DB_ACHIEVE_AND_COIN_DATA(string p) {
        Parse( p );
    }

    /// <summary>
    /// Writes the base part first, then every field in declaration order with no tags or lengths. A
    /// reader has to consume exactly this sequence, so any new field must go in the same position
    /// here, in Unpack, Append and Parse.
    /// </summary>
    public override void Pack(BinaryPacker packer) {
        base.Pack(packer);

        packer.Write( aid );
        packer.Write( point );
        packer.Write( freepoint );
        packer.Write( totalpoint );
        packer.Write( total_purchase_point );
        packer.Write( costpoint );
        packer.Write( quest_totalpoint );
        packer.Write( quest_purchase_point );
        packer.Write( quest_costpoint );
        packer.Write( score );
        packer.Write( total_as_player );
        packer.Write( total_as_boss );
        packer.Write( total_win_battle );
        packer.Write( total_finish_battle );
        packer.Write( total_advertise );
        packer.Write( total_take_fire );
        packer.Write( total_take_water );
        packer.Write( total_take_leaf );
        packer.Write( total_reviving );
        packer.Write( total_revived );
        packer.Write( total_kill_monster );
        packer.Write( total_kill_boss );
        packer.Write( total_stoning );
        packer.Write( total_stoned );
        packer.Write( total_fb_invite );
        packer.Write( total_screen_shot );
        packer.Write( total_vs_battle );
        packer.Write( total_irairabou );
        packer.Write( best_irairabou );
        packer.Write( total_irairabou_perfect );
        packer.Write( best_collect_coin );
    }

    /// <summary>
    /// Mirrors Pack step for step. A different field order, or an Int32 read where Pack wrote a
    /// long, would shift every value after it.
    /// </summary>
    public override void Unpack(BinaryUnpacker unpacker) {
        // The base part must come first because Pack wrote it first.
        base.Unpack(unpacker);

        aid = unpacker.ReadInt64();
        point = unpacker.ReadInt32();
        freepoint = unpacker.ReadInt32();
        totalpoint = unpacker.ReadInt32();
        total_purchase_point = unpacker.ReadInt32();
        costpoint = unpacker.ReadInt32();
        quest_totalpoint = unpacker.ReadInt32();
        quest_purchase_point = unpacker.ReadInt32();
        quest_costpoint = unpacker.ReadInt32();
        score = unpacker.ReadInt32();
        total_as_player = unpacker.ReadInt32();
        total_as_boss = unpacker.ReadInt32();
        total_win_battle = unpacker.ReadInt32();
        total_finish_battle = unpacker.ReadInt32();
        total_advertise = unpacker.ReadInt32();
        total_take_fire = unpacker.ReadInt32();
        total_take_water = unpacker.ReadInt32();
        total_take_leaf = unpacker.ReadInt32();
        total_reviving = unpacker.ReadInt32();
        total_revived = unpacker.ReadInt32();
        total_kill_monster = unpacker.ReadInt32();
        total_kill_boss = unpacker.ReadInt32();
        total_stoning = unpacker.ReadInt32();
        total_stoned = unpacker.ReadInt32();
        total_fb_invite = unpacker.ReadInt32();
        total_screen_shot = unpacker.ReadInt32();
        total_vs_battle = unpacker.ReadInt32();
        total_irairabou = unpacker.ReadInt32();
        best_irairabou = unpacker.ReadInt32();
        total_irairabou_perfect = unpacker.ReadInt32();
        best_collect_coin = unpacker.ReadInt32();
    }

    public override void Append( StringBuilder builder ) {
        // The opening brace is written before the base part, so the base text sits inside this
        // record's braces. Parse relies on that when it skips to '{' and then hands over to
        // base.Parse.
        builder.Append("{");
        base.Append( builder );

        builder.Append( aid ); builder.Append(",");
        builder.Append( point ); builder.Append(",");
        builder.Append( freepoint ); builder.Append(",");
        builder.Append( totalpoint ); builder.Append(",");
        builder.Append( total_purchase_point ); builder.Append(",");
        builder.Append( costpoint ); builder.Append(",");
        builder.Append( quest_totalpoint ); builder.Append(",");
        builder.Append( quest_purchase_point ); builder.Append(",");
        builder.Append( quest_costpoint ); builder.Append(",");
        builder.Append( score ); builder.Append(",");
        builder.Append( total_as_player ); builder.Append(",");
        builder.Append( total_as_boss ); builder.Append(",");
        builder.Append( total_win_battle ); builder.Append(",");
        builder.Append( total_finish_battle ); builder.Append(",");
        builder.Append( total_advertise ); builder.Append(",");
        builder.Append( total_take_fire ); builder.Append(",");
        builder.Append( total_take_water ); builder.Append(",");
        builder.Append( total_take_leaf ); builder.Append(",");
        builder.Append( total_reviving ); builder.Append(",");
        builder.Append( total_revived ); builder.Append(",");
        builder.Append( total_kill_monster ); builder.Append(",");
        builder.Append( total_kill_boss ); builder.Append(",");
        builder.Append( total_stoning ); builder.Append(",");
        builder.Append( total_stoned ); builder.Append(",");
        builder.Append( total_fb_invite ); builder.Append(",");
        builder.Append( total_screen_shot ); builder.Append(",");
        builder.Append( total_vs_battle ); builder.Append(",");
        builder.Append( total_irairabou ); builder.Append(",");
        builder.Append( best_irairabou ); builder.Append(",");
        builder.Append( total_irairabou_perfect ); builder.Append(",");
        // The last field is also followed by a comma, so every value ends in ",", and the closing
        // brace comes straight after that final comma.
        builder.Append( best_collect_coin ); builder.Append(",");

        builder.Append("}");
    }

    /// <summary>
    /// Reads one record, starting at offset, and leaves offset just past its closing brace so that
    /// a caller can go on to the next record in the same string.
    /// </summary>
    public override void Parse( string p, ref int offset ) {
        // Any characters before the first '{' are skipped. If no '{' is found, offset stops at
        // p.Length.
        while( offset < p.Length && p[offset] != '{' ) { ++offset; }
        // Steps past the '{'. If none was found, offset becomes p.Length + 1, and every check
        // below then fails, so no field is set.
        ++offset;
        // The base part is read first, matching the order Append wrote it in.
        base.Parse( p, ref offset );

        // Each field is parsed only while text remains and the next character is not '}'. A
        // shorter record therefore fills the leading fields and leaves the rest untouched. For
        // example, if the text after the base part holds only three values before '}', only aid,
        // point and freepoint change, and the other fields keep their previous values, which are
        // zero for a newly built object.
        if( offset < p.Length && p[offset] != '}' ) { aid = Utility.Parse<long>( p, long.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { point = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { freepoint = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { totalpoint = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { costpoint = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { quest_totalpoint = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { quest_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { quest_costpoint = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { score = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_as_player = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_as_boss = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_win_battle = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_finish_battle = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_advertise = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_take_fire = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_take_water = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_take_leaf = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_reviving = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_revived = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_kill_monster = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_kill_boss = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_stoning = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_stoned = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_fb_invite = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_screen_shot = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_vs_battle = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_irairabou = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset ); }
        if( offset < p.Length && p[offset] != '}' ) { total_irairabou_perfect = Utility.Parse<int>( p, int.Parse, ref offset ); }
        // This is the last field read. Any further values in the text are not assigned to
        // anything.
        if( offset < p.Length && p[offset] != '}' ) { best_collect_coin = Utility.Parse<int>( p, int.Parse, ref offset ); }

        // Skips whatever is left before the closing brace, such as extra values from a longer
        // record, so offset lines up on '}'.
        while( offset < p.Length && p[offset] != '}' ) { ++offset; }
        // Steps past the '}', leaving offset at the first character after this record.
        ++offset;
    }
};

}
