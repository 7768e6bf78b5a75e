/*
 * Keeps a client-side copy of one player's account record, plus keyed collections of characters,
 * ad counts, finished quests and achievements, gifts, friends, invites and friend info. LoadData
 * clears a collection and refills it through the virtual UpdateData overload. Other UpdateData
 * overloads copy subsets of fields from partial records onto the single account object. Getters
 * return arrays, Clone results or freshly built partial records. Score changes invalidate a lazily
 * found class pair that gates stages and bosses, and ResetCheck zeroes daily counters and reports
 * what changed. Most account members need UpdateData(DB_ACCOUNT_DATA) to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerDataCache 
{
    /// <summary>
    /// The single account record that nearly every account-level member reads or writes in place.
    /// It starts null. Only Name, GetPoint and CostPoint check for that; the other members that
    /// read its fields throw NullReferenceException until UpdateData(DB_ACCOUNT_DATA) assigns it.
    /// </summary>
    public Jalbevo.DB_ACCOUNT_DATA m_AccountData = null;

    /// <summary>
    /// Characters keyed by xid. A later record with the same xid replaces the earlier one whole.
    /// </summary>
    public Dictionary<uint, Jalbevo.DB_CHARACTER_DATA> m_CharacterDatas = new Dictionary<uint, Jalbevo.DB_CHARACTER_DATA>();
    /// <summary>
    /// Per-character ad records, also keyed by xid. GetCharacterAd and GetCharacterAdTimes read
    /// them, and RemoveData drops them one at a time.
    /// </summary>
    public Dictionary<uint, Jalbevo.DB_CHARACTER_AD_DATA> m_CharacterAdDatas = new Dictionary<uint, Jalbevo.DB_CHARACTER_AD_DATA>();

    /// <summary>
    /// Finished quests keyed by each record's type field cast to the quest enum. ResetCheck empties
    /// this whenever the daily quest reset runs.
    /// </summary>
    public Dictionary<Jalbevo._QUEST_.Type, Jalbevo.DB_QUEST_DONE_DATA> m_QuestDoneDatas = new Dictionary<Jalbevo._QUEST_.Type, Jalbevo.DB_QUEST_DONE_DATA>();
    /// <summary>
    /// Finished achievements keyed the same way. Within this class only LoadData ever empties it.
    /// </summary>
    public Dictionary<Jalbevo._ACHIEVE_.Type, Jalbevo.DB_ACHIEVE_DONE_DATA> m_AchieveDoneDatas = new Dictionary<Jalbevo._ACHIEVE_.Type, Jalbevo.DB_ACHIEVE_DONE_DATA>();

    /// <summary>
    /// Gifts keyed by uid. ResetCheck scans their time values only to raise a flag and never
    /// removes them.
    /// </summary>
    public Dictionary<long, Jalbevo.DB_GIFT_DATA> m_GiftDatas = new Dictionary<long, Jalbevo.DB_GIFT_DATA>();
    /// <summary>
    /// Friends are keyed by tar_aid, invites by uid and friend info by aid. The UpdateData
    /// overloads for all three skip records whose key is zero or negative.
    /// </summary>
    public Dictionary<long, Jalbevo.DB_FRIEND_DATA> m_FriendDatas = new Dictionary<long, Jalbevo.DB_FRIEND_DATA>();
    public Dictionary<long, Jalbevo.DB_FRIEND_INVITE_DATA> m_FriendInviteDatas = new Dictionary<long, Jalbevo.DB_FRIEND_INVITE_DATA>();
    public Dictionary<long, Jalbevo.DB_FRIEND_INFO_DATA> m_FriendInfoDatas = new Dictionary<long, Jalbevo.DB_FRIEND_INFO_DATA>();

 #region LoadData

    /// <summary>
    /// Replaces the whole collection. Clearing first makes entries missing from the new list
    /// disappear, which UpdateData alone would keep. Passing the IEnumerable dispatches to the
    /// virtual IEnumerable overload, so a subclass override of it also runs during loads. The other
    /// LoadData overloads follow the same clear-then-update pattern for their own collection.
    /// </summary>
    public virtual void LoadData(IEnumerable<Jalbevo.DB_QUEST_DONE_DATA> updateDatas)
    {
        m_QuestDoneDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_ACHIEVE_DONE_DATA> updateDatas)
    {
        m_AchieveDoneDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_CHARACTER_DATA> updateDatas)
    {
        m_CharacterDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_CHARACTER_AD_DATA> updateDatas)
    {
        m_CharacterAdDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_GIFT_DATA> updateDatas)
    {
        m_GiftDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_FRIEND_DATA> updateDatas)
    {
        m_FriendDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_FRIEND_INVITE_DATA> updateDatas)
    {
        m_FriendInviteDatas.Clear();
        UpdateData(updateDatas);
    }

    public virtual void LoadData(IEnumerable<Jalbevo.DB_FRIEND_INFO_DATA> updateDatas)
    {
        m_FriendInfoDatas.Clear();
        UpdateData(updateDatas);
    }

#endregion LoadData

#region UpdateData

    /// <summary>
    /// ローカルで更新
    /// </summary>
    /// <param name="updateDatas"></param>
    public void UpdateData(params Jalbevo.DB_QUEST_DONE_DATA[] updateDatas)
    {
        // Upserts each record by its type cast to the quest enum; if one call holds duplicates,
        // the last one wins. An array argument binds to this non-virtual overload rather than the
        // IEnumerable one, because an array matches the params parameter exactly, so subclass
        // overrides are bypassed.
        foreach(Jalbevo.DB_QUEST_DONE_DATA data in updateDatas)
        {
            m_QuestDoneDatas[(Jalbevo._QUEST_.Type)data.type] = data;
        }
    }

    /// <summary>
    /// The virtual form that LoadData calls. It uses the same upsert rule as the params overload.
    /// </summary>
    public virtual void UpdateData(IEnumerable<Jalbevo.DB_QUEST_DONE_DATA> updateDatas)
    {
        foreach(Jalbevo.DB_QUEST_DONE_DATA data in updateDatas)
        {
            m_QuestDoneDatas[(Jalbevo._QUEST_.Type)data.type] = data;
        }
    }

    /// <summary>
    /// ローカルで更新
    /// </summary>
    /// <param name="updateDatas"></param>
    public void UpdateData(params Jalbevo.DB_ACHIEVE_DONE_DATA[] updateDatas)
    {
        // Same upsert as the quest overloads, keyed by achievement type instead.
        foreach(Jalbevo.DB_ACHIEVE_DONE_DATA data in updateDatas)
        {
            m_AchieveDoneDatas[(Jalbevo._ACHIEVE_.Type)data.type] = data;
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_ACHIEVE_DONE_DATA> updateDatas)
    {
        foreach(Jalbevo.DB_ACHIEVE_DONE_DATA data in updateDatas)
        {
            m_AchieveDoneDatas[(Jalbevo._ACHIEVE_.Type)data.type] = data;
        }
    }

    /// <summary>
    /// Keyed by xid. An existing character with the same xid is replaced whole, not merged field by
    /// field.
    /// </summary>
    public void UpdateData(params Jalbevo.DB_CHARACTER_DATA[] updateDatas)
    {
        foreach(Jalbevo.DB_CHARACTER_DATA data in updateDatas)
        {
            m_CharacterDatas[data.xid] = data;
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_CHARACTER_DATA> updateDatas)
    {
        foreach(Jalbevo.DB_CHARACTER_DATA data in updateDatas)
        {
            m_CharacterDatas[data.xid] = data;
        }
    }

    /// <summary>
    /// Ad records are upserted by xid here and leave the dictionary only through LoadData or
    /// RemoveData.
    /// </summary>
    public void UpdateData(params Jalbevo.DB_CHARACTER_AD_DATA[] updateDatas)
    {
        foreach(Jalbevo.DB_CHARACTER_AD_DATA data in updateDatas)
        {
            m_CharacterAdDatas[data.xid] = data;
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_CHARACTER_AD_DATA> updateDatas)
    {
        foreach(Jalbevo.DB_CHARACTER_AD_DATA data in updateDatas)
        {
            m_CharacterAdDatas[data.xid] = data;
        }
    }

    /// <summary>
    /// Gift upsert by uid. An empty argument list changes nothing.
    /// </summary>
    public void UpdateData(params Jalbevo.DB_GIFT_DATA[] updateDatas)
    {
        foreach (Jalbevo.DB_GIFT_DATA data in updateDatas)
        {
            m_GiftDatas[data.uid] = data;
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_GIFT_DATA> updateDatas)
    {
        foreach (Jalbevo.DB_GIFT_DATA data in updateDatas)
        {
            m_GiftDatas[data.uid] = data;
        }
    }

    public void UpdateData(params Jalbevo.DB_FRIEND_DATA[] updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_DATA data in updateDatas)
        {
            // Records with a tar_aid of zero or below are dropped silently, so they never reach
            // m_FriendDatas and GetFriend cannot return them.
            if (data.tar_aid > 0)
            {
                m_FriendDatas[data.tar_aid] = data;
            }
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_FRIEND_DATA> updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_DATA data in updateDatas)
        {
            if (data.tar_aid > 0)
            {
                m_FriendDatas[data.tar_aid] = data;
            }
        }
    }

    public void UpdateData(params Jalbevo.DB_FRIEND_INVITE_DATA[] updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_INVITE_DATA data in updateDatas)
        {
            // An invite needs a positive uid to be stored; any other is ignored without error.
            if (data.uid > 0)
            {
                m_FriendInviteDatas[data.uid] = data;
            }
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_FRIEND_INVITE_DATA> updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_INVITE_DATA data in updateDatas)
        {
            if (data.uid > 0)
            {
                m_FriendInviteDatas[data.uid] = data;
            }
        }
    }

    public void UpdateData(params Jalbevo.DB_FRIEND_INFO_DATA[] updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_INFO_DATA data in updateDatas)
        {
            // Friend info is kept only when its aid is positive.
            if (data.aid > 0)
            {
                m_FriendInfoDatas[data.aid] = data;
            }
        }
    }

    public virtual void UpdateData(IEnumerable<Jalbevo.DB_FRIEND_INFO_DATA> updateDatas)
    {
        foreach (Jalbevo.DB_FRIEND_INFO_DATA data in updateDatas)
        {
            if (data.aid > 0)
            {
                m_FriendInfoDatas[data.aid] = data;
            }
        }
    }

#endregion UpdateData

#region GetData

    /// <summary>
    /// Builds a new array from the current values, so later adds and removes do not change its
    /// length. Its elements are the stored records themselves rather than Clone results, and their
    /// order follows dictionary enumeration, which is unspecified. The other array getters below
    /// work the same way.
    /// </summary>
    public virtual Jalbevo.DB_QUEST_DONE_DATA[] GetQuestDoneDatas()
    {
        return m_QuestDoneDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_ACHIEVE_DONE_DATA[] GetAchieveDoneDatas()
    {
        return m_AchieveDoneDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_CHARACTER_DATA[] GetCharacterDatas()
    {
        return m_CharacterDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_CHARACTER_AD_DATA[] GetCharacterAdDatas()
    {
        return m_CharacterAdDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_GIFT_DATA[] GetGiftDatas()
    {
        return m_GiftDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_FRIEND_DATA[] GetFriendDatas()
    {
        return m_FriendDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_FRIEND_INVITE_DATA[] GetFriendInviteDatas()
    {
        return m_FriendInviteDatas.Values.ToArray();
    }

    public virtual Jalbevo.DB_FRIEND_INFO_DATA[] GetFriendInfoDatas()
    {
        return m_FriendInfoDatas.Values.ToArray();
    }

    /// <summary>
    /// A missing type leaves data null after TryGetValue, and the method returns null. Otherwise
    /// the stored record is passed through Jalbevo.Utility.Clone before returning, unlike the array
    /// getters. The single-entry getters below follow this pattern with their own keys.
    /// </summary>
    public virtual Jalbevo.DB_QUEST_DONE_DATA GetQuestDone(Jalbevo._QUEST_.Type type)
    {
        Jalbevo.DB_QUEST_DONE_DATA data;
        m_QuestDoneDatas.TryGetValue(type, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    public virtual Jalbevo.DB_ACHIEVE_DONE_DATA GetAchieveDone(Jalbevo._ACHIEVE_.Type type)
    {
        Jalbevo.DB_ACHIEVE_DONE_DATA data;
        m_AchieveDoneDatas.TryGetValue(type, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    public virtual Jalbevo.DB_CHARACTER_DATA GetCharacter(uint uXID)
    {
        Jalbevo.DB_CHARACTER_DATA data;
        m_CharacterDatas.TryGetValue(uXID, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    /// <summary>
    /// 持っているか？
    /// </summary>
    /// <param name="xid"></param>
    /// <returns></returns>
    public virtual bool HaveCharacter(uint xid)
    {
        // Presence test only; unlike GetCharacter, it never calls Clone.
        Jalbevo.DB_CHARACTER_DATA data;
        m_CharacterDatas.TryGetValue(xid, out data);
        return (data != null);
    }

    public virtual Jalbevo.DB_CHARACTER_AD_DATA GetCharacterAd(uint uXID)
    {
        Jalbevo.DB_CHARACTER_AD_DATA data;
        m_CharacterAdDatas.TryGetValue(uXID, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    /// <summary>
    /// Returns the stored times field directly, or 0 when the xid has no ad record, so callers see
    /// a missing record and a zero count the same way.
    /// </summary>
    public virtual uint GetCharacterAdTimes(uint uXID)
    {
        uint times = 0;
        Jalbevo.DB_CHARACTER_AD_DATA data;
        m_CharacterAdDatas.TryGetValue(uXID, out data);
        if (data != null)
        {
            times = data.times;
        }
        return times;
    }

    /// <summary>
    /// An unknown uid returns null.
    /// </summary>
    public virtual Jalbevo.DB_GIFT_DATA GetGift(long uid)
    {
        Jalbevo.DB_GIFT_DATA data;
        m_GiftDatas.TryGetValue(uid, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    /// <summary>
    /// Looks up by the friend's tar_aid, the same key UpdateData and RemoveData use for friends.
    /// </summary>
    public virtual Jalbevo.DB_FRIEND_DATA GetFriend(long aid)
    {
        Jalbevo.DB_FRIEND_DATA data;
        m_FriendDatas.TryGetValue(aid, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    public virtual Jalbevo.DB_FRIEND_INVITE_DATA GetFriendInvite(long uid)
    {
        Jalbevo.DB_FRIEND_INVITE_DATA data;
        m_FriendInviteDatas.TryGetValue(uid, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

    public virtual Jalbevo.DB_FRIEND_INFO_DATA GetFriendInfo(long aid)
    {
        Jalbevo.DB_FRIEND_INFO_DATA data;
        m_FriendInfoDatas.TryGetValue(aid, out data);
        if (data == null)
        {
            return null;
        }
        else
        {
            return Jalbevo.Utility.Clone(data);
        }
    }

#endregion GetData

    /// <summary>
    /// Replaces the account reference wholesale. The partial overloads below then write into this
    /// object, and GetAccountData returns it.
    /// </summary>
    public virtual void UpdateData(Jalbevo.DB_ACCOUNT_DATA aData)
    {
        m_AccountData = aData;
    }

    /// <summary>
    /// Copies the point fields of a coin record. It reverses the CoinData property, which reads
    /// these same fields back out; aid is never written here.
    /// </summary>
    public virtual void UpdateData(Jalbevo.DB_COIN_DATA aData)
    {
        m_AccountData.point = aData.point;
        m_AccountData.freepoint = aData.freepoint;
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.costpoint = aData.costpoint;

        m_AccountData.total_purchase_point = aData.total_purchase_point;

        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
        m_AccountData.quest_purchase_point = aData.quest_purchase_point;
        m_AccountData.quest_costpoint = aData.quest_costpoint;
    }

    public virtual void UpdateData(Jalbevo.DB_REWARD_DATA aData)
    {
        m_AccountData.point = aData.point;
        m_AccountData.freepoint = aData.freepoint;
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.costpoint = aData.costpoint;

        // Goes through the Score setter rather than the field, so the cached class pair is cleared
        // and recomputed on the next access.
        Score = aData.score;

        m_AccountData.total_advertise = aData.total_advertise;

        m_AccountData.quest_advertise = aData.quest_advertise;
        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
        m_AccountData.quest_costpoint = aData.quest_costpoint;
    }

    /// <summary>
    /// Mirrors AccountFBInviteData: the same seven fields are copied in, with aid left alone.
    /// </summary>
    public virtual void UpdateData(Jalbevo.DB_ACCOUNT_FBINVITE_DATA aData)
    {
        m_AccountData.freepoint = aData.freepoint;
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.fb_invite_num = aData.fb_invite_num;
        m_AccountData.total_fb_invite = aData.total_fb_invite;

        m_AccountData.quest_fb_invite = aData.quest_fb_invite;
        m_AccountData.fb_invite_reset = aData.fb_invite_reset;
        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
    }

    /// <summary>
    /// Restores every field that AccountResetData packs, so a record built by that property and
    /// passed back here round-trips; aid is not copied.
    /// </summary>
    public virtual void UpdateData(Jalbevo.DB_ACCOUNT_RESET_DATA aData)
    {
        m_AccountData.tutorial = aData.tutorial;
        m_AccountData.skip_tutorial = aData.skip_tutorial;
        
        m_AccountData.ticket = aData.ticket;
        m_AccountData.ticket_reset = aData.ticket_reset;

        m_AccountData.login_time = aData.login_time;

        m_AccountData.friend_gift_send = aData.friend_gift_send;
        m_AccountData.friend_gift_get = aData.friend_gift_get;
        m_AccountData.friend_gift_reset = aData.friend_gift_reset;

        m_AccountData.fb_invite_num = aData.fb_invite_num;
        m_AccountData.fb_invite_reset = aData.fb_invite_reset;

        m_AccountData.quest_active = aData.quest_active;
        m_AccountData.quest_reset = aData.quest_reset;

        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
        m_AccountData.quest_purchase_point = aData.quest_purchase_point;
        m_AccountData.quest_costpoint = aData.quest_costpoint;


        m_AccountData.quest_score = aData.quest_score;

        m_AccountData.quest_as_player = aData.quest_as_player;
        m_AccountData.quest_as_boss = aData.quest_as_boss;

        m_AccountData.quest_win_battle = aData.quest_win_battle;
        m_AccountData.quest_finish_battle = aData.quest_finish_battle;

        m_AccountData.quest_advertise = aData.quest_advertise;

        m_AccountData.quest_take_fire = aData.quest_take_fire;
        m_AccountData.quest_take_water = aData.quest_take_water;
        m_AccountData.quest_take_leaf = aData.quest_take_leaf;

        m_AccountData.quest_reviving = aData.quest_reviving;
        m_AccountData.quest_revived = aData.quest_revived;

        m_AccountData.quest_kill_monster = aData.quest_kill_monster;
        m_AccountData.quest_kill_boss = aData.quest_kill_boss;
        m_AccountData.quest_stoning = aData.quest_stoning;
        m_AccountData.quest_stoned = aData.quest_stoned;
        m_AccountData.quest_fb_invite = aData.quest_fb_invite;
        m_AccountData.quest_screen_shot = aData.quest_screen_shot;
        m_AccountData.quest_vs_battle = aData.quest_vs_battle;
        m_AccountData.quest_irairabou = aData.quest_irairabou;
        m_AccountData.quest_irairabou_perfect = aData.quest_irairabou_perfect;
    }

    /// <summary>
    /// Only these two ids change. IsPlayCharacter and IsPlayBoss compare against them.
    /// </summary>
    public virtual void UpdateData(Jalbevo.DB_PLAY_CHARACTER_DATA aData)
    {
        m_AccountData.play_character = aData.play_character;
        m_AccountData.play_boss = aData.play_boss;
    }

    /// <summary>
    /// Lifetime totals and bests overwrite the local ones. Score again goes through the setter,
    /// which clears the class cache.
    /// </summary>
    public void UpdateData(Jalbevo.DB_ACHIEVE_DATA aData)
    {
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.total_purchase_point = aData.total_purchase_point;
        m_AccountData.costpoint = aData.costpoint;

        Score = aData.score;

        m_AccountData.total_as_player = aData.total_as_player;
        m_AccountData.total_as_boss = aData.total_as_boss;

        m_AccountData.total_win_battle = aData.total_win_battle;
        m_AccountData.total_finish_battle = aData.total_finish_battle;

        m_AccountData.total_advertise = aData.total_advertise;

        m_AccountData.total_take_fire = aData.total_take_fire;
        m_AccountData.total_take_water = aData.total_take_water;
        m_AccountData.total_take_leaf = aData.total_take_leaf;

        m_AccountData.total_reviving = aData.total_reviving;
        m_AccountData.total_revived = aData.total_revived;

        m_AccountData.total_kill_monster = aData.total_kill_monster;
        m_AccountData.total_kill_boss = aData.total_kill_boss;
        m_AccountData.total_stoning = aData.total_stoning;
        m_AccountData.total_stoned = aData.total_stoned;
        m_AccountData.total_fb_invite = aData.total_fb_invite;
        m_AccountData.total_screen_shot = aData.total_screen_shot;
        m_AccountData.total_vs_battle = aData.total_vs_battle;
        m_AccountData.total_irairabou = aData.total_irairabou;
        m_AccountData.best_irairabou = aData.best_irairabou;
        m_AccountData.total_irairabou_perfect = aData.total_irairabou_perfect;
        m_AccountData.best_collect_coin = aData.best_collect_coin;
    }

    /// <summary>
    /// クエストデータまとめ
    /// </summary>
    /// <param name="aData"></param>
    public void UpdateData(Jalbevo.DB_QUEST_AND_COIN_DATA aData)
    {
        // Carries ticket alongside the coin fields. The quest score goes through QuestScore, whose
        // setter leaves the class cache alone, because class lookup reads only the main score.
        m_AccountData.point = aData.point;
        m_AccountData.ticket = aData.ticket;
        m_AccountData.freepoint = aData.freepoint;
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.total_purchase_point = aData.total_purchase_point;
        m_AccountData.costpoint = aData.costpoint;

        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
        m_AccountData.quest_purchase_point = aData.quest_purchase_point;
        m_AccountData.quest_costpoint = aData.quest_costpoint;
        QuestScore = aData.quest_score;

        m_AccountData.quest_as_player = aData.quest_as_player;
        m_AccountData.quest_as_boss = aData.quest_as_boss;

        m_AccountData.quest_win_battle = aData.quest_win_battle;
        m_AccountData.quest_finish_battle = aData.quest_finish_battle;

        m_AccountData.quest_advertise = aData.quest_advertise;

        m_AccountData.quest_take_fire = aData.quest_take_fire;
        m_AccountData.quest_take_water = aData.quest_take_water;
        m_AccountData.quest_take_leaf = aData.quest_take_leaf;

        m_AccountData.quest_reviving = aData.quest_reviving;
        m_AccountData.quest_revived = aData.quest_revived;

        m_AccountData.quest_kill_monster = aData.quest_kill_monster;
        m_AccountData.quest_kill_boss = aData.quest_kill_boss;
        m_AccountData.quest_stoning = aData.quest_stoning;
        m_AccountData.quest_stoned = aData.quest_stoned;
        m_AccountData.quest_fb_invite = aData.quest_fb_invite;
        m_AccountData.quest_screen_shot = aData.quest_screen_shot;
        m_AccountData.quest_vs_battle = aData.quest_vs_battle;
        m_AccountData.quest_irairabou = aData.quest_irairabou;
        m_AccountData.quest_irairabou_perfect = aData.quest_irairabou_perfect;

        m_AccountData.quest_reset = aData.quest_reset;
    }

    /// <summary>
    /// アチーブデータまとめ
    /// </summary>
    /// <param name="aData"></param>
    public void UpdateData(Jalbevo.DB_ACHIEVE_AND_COIN_DATA aData)
    {
        // Unlike UpdateData(DB_ACHIEVE_DATA), this also writes point, freepoint and the three
        // quest point counters.
        m_AccountData.point = aData.point;
        m_AccountData.freepoint = aData.freepoint;
        m_AccountData.totalpoint = aData.totalpoint;
        m_AccountData.total_purchase_point = aData.total_purchase_point;
        m_AccountData.costpoint = aData.costpoint;

        m_AccountData.quest_totalpoint = aData.quest_totalpoint;
        m_AccountData.quest_purchase_point = aData.quest_purchase_point;
        m_AccountData.quest_costpoint = aData.quest_costpoint;
        Score = aData.score; //アチーブとクエスト別々に管理しているが、listで送られるスコアはアチーブなのでこちらを優先する

        m_AccountData.total_as_player = aData.total_as_player;
        m_AccountData.total_as_boss = aData.total_as_boss;

        m_AccountData.total_win_battle = aData.total_win_battle;
        m_AccountData.total_finish_battle = aData.total_finish_battle;

        m_AccountData.total_advertise = aData.total_advertise;

        m_AccountData.total_take_fire = aData.total_take_fire;
        m_AccountData.total_take_water = aData.total_take_water;
        m_AccountData.total_take_leaf = aData.total_take_leaf;

        m_AccountData.total_reviving = aData.total_reviving;
        m_AccountData.total_revived = aData.total_revived;

        m_AccountData.total_kill_monster = aData.total_kill_monster;
        m_AccountData.total_kill_boss = aData.total_kill_boss;
        m_AccountData.total_stoning = aData.total_stoning;
        m_AccountData.total_stoned = aData.total_stoned;
        m_AccountData.total_fb_invite = aData.total_fb_invite;
        m_AccountData.total_screen_shot = aData.total_screen_shot;
        m_AccountData.total_vs_battle = aData.total_vs_battle;
        m_AccountData.total_irairabou = aData.total_irairabou;
        m_AccountData.best_irairabou = aData.best_irairabou;
        m_AccountData.total_irairabou_perfect = aData.total_irairabou_perfect;
        m_AccountData.best_collect_coin = aData.best_collect_coin;
    }

    public void UpdateData(Jalbevo.DB_FRIEND_GIFT_DATA data)
    {
        // The Score setter clears the class cache here too, so a friend-gift result can change
        // ClassData and NextClass.
        Score = data.score;

        m_AccountData.friend_gift_send = data.friend_gift_send;
        m_AccountData.friend_gift_get = data.friend_gift_get;

        m_AccountData.friend_gift_reset = data.friend_gift_reset;
    }

    public void UpdateData(Jalbevo.DB_TICKET_DATA data)
    {
        m_AccountData.ticket = data.ticket;
    }

    /// <summary>
    /// Writes store_ad_reset together with the point and advertise counters in one step.
    /// </summary>
    public void UpdateData(Jalbevo.DB_AD_STORE_DATA data)
    {
        m_AccountData.store_ad_reset = data.store_ad_reset;

        m_AccountData.freepoint = data.freepoint;
        m_AccountData.totalpoint = data.totalpoint;
        m_AccountData.quest_totalpoint = data.quest_totalpoint;

        m_AccountData.total_advertise = data.total_advertise;
        m_AccountData.quest_advertise = data.quest_advertise;
    }

    /// <summary>
    /// Sets login_time only; ResetCheck does not read it.
    /// </summary>
    public virtual void UpdateLoginTime(DateTime login_time)
    {
        m_AccountData.login_time = login_time;
    }

    /// <summary>
    /// Removes by xid. A record not in the cache is ignored, since Dictionary.Remove returns false
    /// rather than throwing.
    /// </summary>
    public virtual void RemoveData(Jalbevo.DB_CHARACTER_AD_DATA data)
    {
        m_CharacterAdDatas.Remove(data.xid);
    }

    public virtual void RemoveData(params Jalbevo.DB_GIFT_DATA[] datas)
    {
        foreach (Jalbevo.DB_GIFT_DATA data in datas)
        {
            m_GiftDatas.Remove(data.uid);
        }
    }

    /// <summary>
    /// Removes by tar_aid, matching the key friends were stored under.
    /// </summary>
    public virtual void RemoveData(params Jalbevo.DB_FRIEND_DATA[] datas)
    {
        foreach (Jalbevo.DB_FRIEND_DATA data in datas)
        {
            m_FriendDatas.Remove(data.tar_aid);
        }
    }

    public virtual void RemoveData(params Jalbevo.DB_FRIEND_INVITE_DATA[] datas)
    {
        foreach (Jalbevo.DB_FRIEND_INVITE_DATA data in datas)
        {
            m_FriendInviteDatas.Remove(data.uid);
        }
    }

    /// <summary>
    /// Unlike most account members, this one tolerates a missing account and returns an empty
    /// string.
    /// </summary>
    public string Name
    {
        get
        {
            return m_AccountData == null ? string.Empty : m_AccountData.name;
        }
    }

    /// <summary>
    /// Returns the live account object, so changes made through it alter this cache directly.
    /// </summary>
    public Jalbevo.DB_ACCOUNT_DATA GetAccountData
    {
        get
        {
            return m_AccountData;
        }
    }

    /// <summary>
    /// Builds a new record from the current account values on every read, so editing the result
    /// does not touch the cache.
    /// </summary>
    public Jalbevo.DB_COIN_DATA CoinData
    {
        get
        {
            return new Jalbevo.DB_COIN_DATA()
            {
                aid = m_AccountData.aid,

                point = m_AccountData.point,
                freepoint = m_AccountData.freepoint,
                totalpoint = m_AccountData.totalpoint,
                total_purchase_point = m_AccountData.total_purchase_point,
                costpoint = m_AccountData.costpoint,

                quest_totalpoint = m_AccountData.quest_totalpoint,
                quest_purchase_point = m_AccountData.quest_purchase_point,
                quest_costpoint = m_AccountData.quest_costpoint,
            };
        }
    }

    /// <summary>
    /// Also freshly built on each read, holding exactly the fields that
    /// UpdateData(DB_ACCOUNT_FBINVITE_DATA) copies back.
    /// </summary>
    public Jalbevo.DB_ACCOUNT_FBINVITE_DATA AccountFBInviteData
    {
        get
        {
            return new Jalbevo.DB_ACCOUNT_FBINVITE_DATA()
            {
                aid = m_AccountData.aid,

                freepoint = m_AccountData.freepoint,
                totalpoint = m_AccountData.totalpoint,
                fb_invite_num = m_AccountData.fb_invite_num,
                fb_invite_reset = m_AccountData.fb_invite_reset,
                total_fb_invite = m_AccountData.total_fb_invite,

                quest_fb_invite = m_AccountData.quest_fb_invite,
                quest_totalpoint = m_AccountData.quest_totalpoint,
            };
        }
    }

    /// <summary>
    /// Packs the daily-reset fields into a new record; UpdateData(DB_ACCOUNT_RESET_DATA) accepts
    /// the same set.
    /// </summary>
    public Jalbevo.DB_ACCOUNT_RESET_DATA AccountResetData
    {
        get
        {
            return new Jalbevo.DB_ACCOUNT_RESET_DATA()
            {
                aid = m_AccountData.aid,

                tutorial = m_AccountData.tutorial,
                skip_tutorial = m_AccountData.skip_tutorial,
                ticket = m_AccountData.ticket,
                ticket_reset = m_AccountData.ticket_reset,
                login_time = m_AccountData.login_time,

                friend_gift_send = m_AccountData.friend_gift_send,
                friend_gift_get = m_AccountData.friend_gift_get,
                friend_gift_reset = m_AccountData.friend_gift_reset,

                fb_invite_num = m_AccountData.fb_invite_num,
                fb_invite_reset = m_AccountData.fb_invite_reset,

                quest_active = m_AccountData.quest_active,
                quest_reset = m_AccountData.quest_reset,

                quest_totalpoint = m_AccountData.quest_totalpoint,
                quest_purchase_point = m_AccountData.quest_purchase_point,
                quest_costpoint = m_AccountData.quest_costpoint,

                quest_score = m_AccountData.quest_score,

                quest_as_player = m_AccountData.quest_as_player,
                quest_as_boss = m_AccountData.quest_as_boss,

                quest_win_battle = m_AccountData.quest_win_battle,
                quest_finish_battle = m_AccountData.quest_finish_battle,

                quest_advertise = m_AccountData.quest_advertise,

                quest_take_fire = m_AccountData.quest_take_fire,
                quest_take_water = m_AccountData.quest_take_water,
                quest_take_leaf = m_AccountData.quest_take_leaf,

                quest_reviving = m_AccountData.quest_reviving,
                quest_revived = m_AccountData.quest_revived,

                quest_kill_monster = m_AccountData.quest_kill_monster,
                quest_kill_boss = m_AccountData.quest_kill_boss,
                quest_stoning = m_AccountData.quest_stoning,
                quest_stoned = m_AccountData.quest_stoned,
                quest_fb_invite = m_AccountData.quest_fb_invite,
                quest_screen_shot = m_AccountData.quest_screen_shot,
                quest_vs_battle = m_AccountData.quest_vs_battle,
                quest_irairabou = m_AccountData.quest_irairabou,
                quest_irairabou_perfect = m_AccountData.quest_irairabou_perfect,

            };
        }
    }

    /// <summary>
    /// The spendable balance is point plus freepoint, or 0 when no account is loaded.
    /// </summary>
    public int GetPoint()
    {
        return m_AccountData == null ? 0 : (m_AccountData.point + m_AccountData.freepoint);
    }

    /// <summary>
    /// Spends freepoint first and only the remainder from point. Example: with point 100 and
    /// freepoint 30, a cost of 50 is covered by the total of 130; costpoint and quest_costpoint
    /// each grow by 50, freepoint drops to 0 and point to 80. Returns false without changing
    /// anything when no account is loaded or the total falls short.
    /// </summary>
    public bool CostPoint(int point)
    {
        if (m_AccountData == null)
        {
            return false;
        }
        if ((m_AccountData.point + m_AccountData.freepoint) < point)
        {
            return false;
        }
        // Both cost counters grow by the full amount, whichever balance pays for it.
        m_AccountData.costpoint += point;
        m_AccountData.quest_costpoint += point;
        if (m_AccountData.freepoint >= point)
        {
            m_AccountData.freepoint -= point;
        }
        else
        {
            // point now holds only the part that freepoint could not cover.
            point -= m_AccountData.freepoint;
            m_AccountData.freepoint = 0;
            m_AccountData.point -= point;
        }
        return true;
    }

    /// <summary>
    /// The setter keeps ClassData and NextClass in step with the score; assigning
    /// m_AccountData.score directly skips that reset.
    /// </summary>
    public int Score
    {
        get
        {
            return m_AccountData.score;
        }
        set
        {
            m_AccountData.score = value;
            // Clearing only m_ClassData is enough, because both getters recompute when either
            // cached value is null.
            m_ClassData = null;
        }
    }

    /// <summary>
    /// Unlike Score, changing this does not touch the class cache.
    /// </summary>
    public int QuestScore
    {
        get
        {
            return m_AccountData.quest_score;
        }
        set
        {
            m_AccountData.quest_score = value;
        }
    }

    /// <summary>
    /// The cached class for the current score, filled together with m_NextClass by
    /// Jalbevo._ACHIEVE_.Find.
    /// </summary>
    protected Jalbevo._ACHIEVE_ m_ClassData = null;
    public Jalbevo._ACHIEVE_ ClassData
    {
        get
        {
            // Find runs again whenever either cached value is null, so if it leaves one of them
            // null, the lookup repeats on every read.
            if (m_ClassData == null || m_NextClass == null)
            {
                Jalbevo._ACHIEVE_.Find(Jalbevo._ACHIEVE_.Type.Score, m_AccountData.score, out m_ClassData, out m_NextClass);
            }
            return m_ClassData;
        }
    }

    /// <summary>
    /// Companion of m_ClassData, read through NextClass, which shares the same refill condition.
    /// </summary>
    protected Jalbevo._ACHIEVE_ m_NextClass = null;
    public Jalbevo._ACHIEVE_ NextClass
    {
        get
        {
            if (m_ClassData == null || m_NextClass == null)
            {
                Jalbevo._ACHIEVE_.Find(Jalbevo._ACHIEVE_.Type.Score, m_AccountData.score, out m_ClassData, out m_NextClass);
            }
            return m_NextClass;
        }
    }

    /// <summary>
    /// Returns LimitPoint as text. When LimitPoint exceeds SoldierPint, the text is wrapped in the
    /// markup shown and bValue is set to true; otherwise bValue keeps whatever the caller passed
    /// in.
    /// </summary>
    private string GetPointLimit(int SoldierPint, int LimitPoint, ref bool bValue)
    {
        string sLabelStr = LimitPoint.ToString();
        if (LimitPoint > SoldierPint)
        {
            sLabelStr = "[f90000]" + LimitPoint.ToString() + "[-]";
            bValue = true;
        }
        return sLabelStr;
    }

    /// <summary>
    /// Returns local clock time. It is virtual, so a subclass can supply a different time source.
    /// </summary>
    public virtual DateTime GetTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// プレイヤーが使用中のキャラクターか？
    /// </summary>
    /// <param name="xid"></param>
    /// <returns></returns>
    public bool IsPlayCharacter(uint xid)
    {
        // Compares against the stored play_character id and throws if no account is loaded.
        return m_AccountData.play_character == xid;
    }

    /// <summary>
    /// プレイヤーが使用中のボスか？
    /// </summary>
    /// <param name="xid"></param>
    /// <returns></returns>
    public bool IsPlayBoss(uint xid)
    {
        return m_AccountData.play_boss == xid;
    }

    /// <summary>
    /// プレイ可能ステージか？
    /// </summary>
    /// <param name="xid"></param>
    /// <returns></returns>
    public bool CanPlayStage(uint xid)
    {
        // Looks up the stage data by xid. If GetData returns null for that id, the overload below
        // returns false.
        return CanPlayStage(Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData(xid));
    }

    /// <summary>
    /// ボスが使用できるか？
    /// </summary>
    public bool BossAvailable
    {
        get
        {
            // True once the class index from ClassData is at least 1. Reading it may trigger the
            // Find lookup.
            return (ClassData.index >= 1);
        }
    }

    /// <summary>
    /// プレイ可能ステージか？
    /// </summary>
    /// <param name="stageXml"></param>
    /// <returns></returns>
    public bool CanPlayStage(Jalbevo._STAGE_ stageXml)
    {
        // A stage is playable when it exists and its m_Class does not exceed the player's class
        // index. Example: class index 2 allows stages with m_Class 0, 1 or 2 and refuses 3.
        if (stageXml == null || ClassData.index < stageXml.m_Class)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// クエスト進行度
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetQuestValue(Jalbevo._QUEST_.Type type)
    {
        // Maps each quest type to its daily counter; any type without a case returns 0.
        int nValue = 0;
        switch (type)
        {
        case Jalbevo._QUEST_.Type.TotalPoint: nValue = m_AccountData.quest_totalpoint; break;
        case Jalbevo._QUEST_.Type.ComsumePoint: nValue = m_AccountData.quest_costpoint; break;
        // Reads the same quest_score field as the other cases, through the property.
        case Jalbevo._QUEST_.Type.Score: nValue = QuestScore; break;
        case Jalbevo._QUEST_.Type.AsPlayer: nValue = m_AccountData.quest_as_player; break;
        case Jalbevo._QUEST_.Type.AsBoss: nValue = m_AccountData.quest_as_boss; break;
        case Jalbevo._QUEST_.Type.WinBattle: nValue = m_AccountData.quest_win_battle; break;
        case Jalbevo._QUEST_.Type.FinishBattle: nValue = m_AccountData.quest_finish_battle; break;
        case Jalbevo._QUEST_.Type.Advertise: nValue = m_AccountData.quest_advertise; break;
        case Jalbevo._QUEST_.Type.TakeFire: nValue = m_AccountData.quest_take_fire; break;
        case Jalbevo._QUEST_.Type.TakeWater: nValue = m_AccountData.quest_take_water; break;
        case Jalbevo._QUEST_.Type.TakeLeaf: nValue = m_AccountData.quest_take_leaf; break;
        case Jalbevo._QUEST_.Type.Reviving: nValue = m_AccountData.quest_reviving; break;
        case Jalbevo._QUEST_.Type.Revived: nValue = m_AccountData.quest_revived; break;
        case Jalbevo._QUEST_.Type.KillMonster: nValue = m_AccountData.quest_kill_monster; break;
        case Jalbevo._QUEST_.Type.KillBoss: nValue = m_AccountData.quest_kill_boss; break;
        case Jalbevo._QUEST_.Type.Stoning: nValue = m_AccountData.quest_stoning; break;
        case Jalbevo._QUEST_.Type.Stoned: nValue = m_AccountData.quest_stoned; break;
        case Jalbevo._QUEST_.Type.Invite: nValue = m_AccountData.quest_fb_invite; break;
        case Jalbevo._QUEST_.Type.PurchasePoint: nValue = m_AccountData.quest_purchase_point; break;
        case Jalbevo._QUEST_.Type.ShareScreenShot: nValue = m_AccountData.quest_screen_shot; break;
        case Jalbevo._QUEST_.Type.VsBattle: nValue = m_AccountData.quest_vs_battle; break;
        case Jalbevo._QUEST_.Type.Irairabou: nValue = m_AccountData.quest_irairabou; break;
        case Jalbevo._QUEST_.Type.IrairabouPerfect: nValue = m_AccountData.quest_irairabou_perfect; break;
        }

        return nValue;
    }

    /// <summary>
    /// アチーブ進行度
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetAchieveValue(Jalbevo._ACHIEVE_.Type type)
    {
        // Maps each achievement type to its lifetime counter or best value; any type without a
        // case returns 0.
        int nValue = 0;
        switch (type)
        {
        case Jalbevo._ACHIEVE_.Type.TotalPoint: nValue = m_AccountData.totalpoint; break;
        case Jalbevo._ACHIEVE_.Type.ComsumePoint: nValue = m_AccountData.costpoint; break;
        case Jalbevo._ACHIEVE_.Type.Score: nValue = Score; break;
        case Jalbevo._ACHIEVE_.Type.AsPlayer: nValue = m_AccountData.total_as_player; break;
        case Jalbevo._ACHIEVE_.Type.AsBoss: nValue = m_AccountData.total_as_boss; break;
        case Jalbevo._ACHIEVE_.Type.WinBattle: nValue = m_AccountData.total_win_battle; break;
        case Jalbevo._ACHIEVE_.Type.FinishBattle: nValue = m_AccountData.total_finish_battle; break;
        case Jalbevo._ACHIEVE_.Type.Advertise: nValue = m_AccountData.total_advertise; break;
        case Jalbevo._ACHIEVE_.Type.TakeFire: nValue = m_AccountData.total_take_fire; break;
        case Jalbevo._ACHIEVE_.Type.TakeWater: nValue = m_AccountData.total_take_water; break;
        case Jalbevo._ACHIEVE_.Type.TakeLeaf: nValue = m_AccountData.total_take_leaf; break;
        case Jalbevo._ACHIEVE_.Type.Reviving: nValue = m_AccountData.total_reviving; break;
        case Jalbevo._ACHIEVE_.Type.Revived: nValue = m_AccountData.total_revived; break;
        case Jalbevo._ACHIEVE_.Type.KillMonster: nValue = m_AccountData.total_kill_monster; break;
        case Jalbevo._ACHIEVE_.Type.KillBoss: nValue = m_AccountData.total_kill_boss; break;
        case Jalbevo._ACHIEVE_.Type.Stoning: nValue = m_AccountData.total_stoning; break;
        case Jalbevo._ACHIEVE_.Type.Stoned: nValue = m_AccountData.total_stoned; break;
        case Jalbevo._ACHIEVE_.Type.Invite: nValue = m_AccountData.total_fb_invite; break;
        case Jalbevo._ACHIEVE_.Type.PurchasePoint: nValue = m_AccountData.total_purchase_point; break;
        case Jalbevo._ACHIEVE_.Type.ShareScreenShot: nValue = m_AccountData.total_screen_shot; break;
        case Jalbevo._ACHIEVE_.Type.VsBattle: nValue = m_AccountData.total_vs_battle; break;
        case Jalbevo._ACHIEVE_.Type.Irairabou: nValue = m_AccountData.total_irairabou; break;
        case Jalbevo._ACHIEVE_.Type.BestIrairabou: nValue = m_AccountData.best_irairabou; break;
        case Jalbevo._ACHIEVE_.Type.IrairabouPerfect: nValue = m_AccountData.total_irairabou_perfect; break;
        case Jalbevo._ACHIEVE_.Type.BestCollectCoin: nValue = m_AccountData.best_collect_coin; break;
        // Counts the tutorial as done (1) when the stored tutorial string compares greater than or
        // equal to the step of the last entry in the tutorial table. string.CompareTo is a
        // culture-sensitive text comparison, not a numeric one.
        case Jalbevo._ACHIEVE_.Type.Tutorial: nValue = (m_AccountData.tutorial.CompareTo(Jalbevo.XmlData<string, Jalbevo._TUTORIAL_>.ElementAt(Jalbevo.XmlData<string, Jalbevo._TUTORIAL_>.Count-1).step) >= 0 ? 1 : 0); break;
        }
        return nValue;
    }

    /// <summary>
    /// 前回、対戦したプレイヤー名
    /// </summary>
    public string[] GetLastBattlePlayers()
    {
        // Returns the array held by the account itself, not a copy.
        return m_AccountData.last_battle_players;
    }

    /// <summary>
    /// クエストのリセット
    /// </summary>
    public HashSet<string> CheckResetQuest(DateTime now)
    {
        // Collects the names of the columns the reset changed; an empty set means nothing was
        // reset.
        HashSet<string> sqlColumns = new HashSet<string>();
        // Before quest_reset, the method changes nothing and returns the empty set.
        if (now < m_AccountData.quest_reset)
        {
            // リセット時間より前では始めない
            return sqlColumns;
        }

        // Always added once the reset runs, so a non-empty result is exactly the signal ResetCheck
        // tests.
        sqlColumns.Add("quest_reset");

        // The next reset is midnight at the start of the day after now. Example: now at 15:30
        // gives 00:00 of the next day, so a second call on the same day returns an empty set.
        m_AccountData.quest_reset = now.Date.AddDays(1);

        // クエストのリセット
        if (m_AccountData.quest_active != 0)
        {
            // Each counter is zeroed and reported only when it was non-zero, so the set lists just
            // the columns whose stored value actually changed.
            sqlColumns.Add("quest_active");
            m_AccountData.quest_active = 0;
        }
        if (m_AccountData.quest_totalpoint != 0)
        {
            sqlColumns.Add("quest_totalpoint");
            m_AccountData.quest_totalpoint = 0;
        }
        if (m_AccountData.quest_purchase_point != 0)
        {
            sqlColumns.Add("quest_purchase_point");
            m_AccountData.quest_purchase_point = 0;
        }
        if (m_AccountData.quest_costpoint != 0)
        {
            sqlColumns.Add("quest_costpoint");
            m_AccountData.quest_costpoint = 0;
        }
        // Reads and writes through QuestScore, which is the same quest_score field.
        if (QuestScore != 0)
        {
            sqlColumns.Add("quest_score");
            QuestScore = 0;
        }
        if (m_AccountData.quest_as_player != 0)
        {
            sqlColumns.Add("quest_as_player");
            m_AccountData.quest_as_player = 0;
        }
        if (m_AccountData.quest_as_boss != 0)
        {
            sqlColumns.Add("quest_as_boss");
            m_AccountData.quest_as_boss = 0;
        }
        if (m_AccountData.quest_win_battle != 0)
        {
            sqlColumns.Add("quest_win_battle");
            m_AccountData.quest_win_battle = 0;
        }
        if (m_AccountData.quest_finish_battle != 0)
        {
            sqlColumns.Add("quest_finish_battle");
            m_AccountData.quest_finish_battle = 0;
        }
        if (m_AccountData.quest_advertise != 0)
        {
            sqlColumns.Add("quest_advertise");
            m_AccountData.quest_advertise = 0;
        }
        if (m_AccountData.quest_take_fire != 0)
        {
            sqlColumns.Add("quest_take_fire");
            m_AccountData.quest_take_fire = 0;
        }
        if (m_AccountData.quest_take_water != 0)
        {
            sqlColumns.Add("quest_take_water");
            m_AccountData.quest_take_water = 0;
        }
        if (m_AccountData.quest_take_leaf != 0)
        {
            sqlColumns.Add("quest_take_leaf");
            m_AccountData.quest_take_leaf = 0;
        }
        if (m_AccountData.quest_reviving != 0)
        {
            sqlColumns.Add("quest_reviving");
            m_AccountData.quest_reviving = 0;
        }
        if (m_AccountData.quest_revived != 0)
        {
            sqlColumns.Add("quest_revived");
            m_AccountData.quest_revived = 0;
        }
        if (m_AccountData.quest_kill_monster != 0)
        {
            sqlColumns.Add("quest_kill_monster");
            m_AccountData.quest_kill_monster = 0;
        }
        if (m_AccountData.quest_kill_boss != 0)
        {
            sqlColumns.Add("quest_kill_boss");
            m_AccountData.quest_kill_boss = 0;
        }
        if (m_AccountData.quest_stoning != 0)
        {
            sqlColumns.Add("quest_stoning");
            m_AccountData.quest_stoning = 0;
        }
        if (m_AccountData.quest_stoned != 0)
        {
            sqlColumns.Add("quest_stoned");
            m_AccountData.quest_stoned = 0;
        }
        if (m_AccountData.quest_fb_invite != 0)
        {
            sqlColumns.Add("quest_fb_invite");
            m_AccountData.quest_fb_invite = 0;
        }
        if (m_AccountData.quest_screen_shot != 0)
        {
            sqlColumns.Add("quest_screen_shot");
            m_AccountData.quest_screen_shot = 0;
        }
        if (m_AccountData.quest_vs_battle != 0)
        {
            sqlColumns.Add("quest_vs_battle");
            m_AccountData.quest_vs_battle = 0;
        }
        if (m_AccountData.quest_irairabou != 0)
        {
            sqlColumns.Add("quest_irairabou");
            m_AccountData.quest_irairabou = 0;
        }
        if (m_AccountData.quest_irairabou_perfect != 0)
        {
            sqlColumns.Add("quest_irairabou_perfect");
            m_AccountData.quest_irairabou_perfect = 0;
        }
        return sqlColumns;
    }

    /// <summary>
    /// 日付変更でリセット
    /// </summary>
    public virtual int ResetCheck(DateTime now, out HashSet<string> quest_sql)
    {
        // Built through Jalbevo.Utility.AddFlag, with a distinct value per block: 1 for the invite
        // reset, 8 for quests, 2 for gifts, 4 for invites, 16 for tickets and 32 for friend gifts.
        int nUpdate = 0;

        // フレンド招待
        if (now >= m_AccountData.fb_invite_reset)
        {
            // The invite count goes back to 0, and the next reset time comes from
            // RESET_TIME.NextDay0000.
            m_AccountData.fb_invite_num = 0;
            m_AccountData.fb_invite_reset = Jalbevo.RESET_TIME.NextDay0000(now);
            Jalbevo.Utility.AddFlag(ref nUpdate, 1);
        }

        // クエストリセット
        quest_sql = CheckResetQuest(now);
        // Non-empty exactly when the quest reset ran, since quest_reset is always in the set then.
        // Finished quests are forgotten along with the counters.
        if(quest_sql.Count > 0)
        {
            m_QuestDoneDatas.Clear();
            Jalbevo.Utility.AddFlag(ref nUpdate, 8);
        }

        // フレンドのプレゼント
        foreach (Jalbevo.DB_GIFT_DATA data in m_GiftDatas.Values)
        {
            // Only reports that some gift has reached its time. The gift stays in m_GiftDatas, and
            // the loop stops at the first match.
            if (now >= data.time)
            {
                Jalbevo.Utility.AddFlag(ref nUpdate, 2);
                break;
            }
        }

        // フレンド招待者の廃棄
        foreach (Jalbevo.DB_FRIEND_INVITE_DATA data in m_FriendInviteDatas.Values)
        {
            // Same pattern for invites: a flag is raised, but nothing is removed.
            if (now >= data.time)
            {
                Jalbevo.Utility.AddFlag(ref nUpdate, 4);
                break;
            }
        }

        // Uses a strict comparison, unlike the other resets, so at exactly ticket_reset no refill
        // happens yet.
        if (now > m_AccountData.ticket_reset)
        {
            // The rank table is keyed one above the class index; reading ClassData here may run
            // the Find lookup.
            Jalbevo._RANK_ _RANK_ = Jalbevo.XmlData<uint, Jalbevo._RANK_>.GetData((uint)ClassData.index + 1);
            // Tops the ticket count up to the rank's ticket_num, or to 5 when there is no rank
            // entry, and never lowers it. Example: ticket_num 8 with 3 tickets gives 8; with 10
            // tickets it stays 10.
            m_AccountData.ticket = Math.Max(_RANK_ != null ? _RANK_.ticket_num : 5, m_AccountData.ticket);
            m_AccountData.ticket_reset = Jalbevo.RESET_TIME.NextDay0000(now);

            Jalbevo.Utility.AddFlag(ref nUpdate, 16);
        }

        // フレンドプレゼント
        if (now >= m_AccountData.friend_gift_reset)
        {
            // The send and receive counts both go back to 0 before the next reset time is set.
            m_AccountData.friend_gift_send = 0;
            m_AccountData.friend_gift_get = 0;
            m_AccountData.friend_gift_reset = Jalbevo.RESET_TIME.NextDay0000(now);

            // Clears send_gift on the stored friend records themselves, so the change is visible
            // to anything already holding those references.
            foreach (Jalbevo.DB_FRIEND_DATA data in m_FriendDatas.Values)
            {
                data.send_gift = false;
            }

            Jalbevo.Utility.AddFlag(ref nUpdate, 32);
        }

        // Zero means that no reset or expiry applied at this time.
        return nUpdate;
    }
}
