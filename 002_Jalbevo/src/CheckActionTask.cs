/*
 * Server-side validation of client requests: each Check overload takes the requesting player's
 * cached state and one request message, and returns a RESULT where OK means the request may go
 * ahead. The tests in each overload run in a fixed order and the first failing test returns its
 * code, so reordering them changes which error the client sees. Player checks read PlayerDataCache
 * (account fields, friend lists, owned characters, and the current time from GetTime). Master rows
 * are looked up through XmlData<uint, T>.GetData, and a null row is treated as DATA_ERROR. Free
 * text goes through CheckErrorWord, and the three role-creation overloads, which take no player
 * data, run one shared sequence of name, character, boss and country checks.
 */
using System.Linq;
using UnityEngine;
using System;

/// <summary>
/// クライアントから送られてきたデータのチェックを行う
/// </summary>
public static class CheckActionTask
{
    /// <summary>
    /// Checks a Facebook invite in this order: the account must have an fb uid, the invite rewards
    /// must not be exhausted, requestID must be non-empty and pass the word check, and toIDs must
    /// be non-empty with every id passing the word check.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache playerData, Jalbevo.C2B_FBInvite protocolData)
    {
        // fb uid無し
        if (string.IsNullOrEmpty(playerData.GetAccountData.fb_uid))
        {
            return Jalbevo.RESULT.LOGIN_TYPE_NOT_FB;
        }

        // 報酬が全て取れた
        if (playerData.GetAccountData.fb_invite_reset > playerData.GetTime() &&
            playerData.GetAccountData.fb_invite_num >= Jalbevo.FB_INVITE_DEFINE.Nums[Jalbevo.FB_INVITE_DEFINE.TotalNum - 1])
        {
            return Jalbevo.RESULT.FB_INVITE_GIFT_ALL_GET;
        }

        if (string.IsNullOrEmpty(protocolData.requestID))
        {
            return Jalbevo.RESULT.FB_INVITE_FAIL;
        }

        Jalbevo.RESULT check = CheckErrorWord(protocolData.requestID);
        if (check != Jalbevo.RESULT.OK) return check;
        if (protocolData.toIDs.Length <= 0)
        {
            return Jalbevo.RESULT.FB_INVITE_FAIL;
        }

        // The whole toIDs array binds to the params parameter, so each recipient id is length- and
        // character-checked, and the first bad id decides the result.
        check = CheckErrorWord(protocolData.toIDs);
        if (check != Jalbevo.RESULT.OK) return check;
        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Rate limit: a request is rejected while the current time is earlier than the stored
    /// advertise time plus 15 seconds. For example, with a stored time t, a request at t+10s is
    /// refused, and a request at exactly t+15s passes because the comparison is strict.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache playerData, Jalbevo.C2B_Advertise protocolData)
    {
        // 回数制限処理
        if (playerData.GetTime() < playerData.GetAccountData.advertise.AddSeconds(15))
        {
            return Jalbevo.RESULT.ADVERTISE_INTERVAL;
        }

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Performs no validation for this request type; any message is accepted as OK.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AskFriend protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AskInvite protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AskAddFriend protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Only the uid value is tested; zero (or a negative value) is DATA_ERROR, and the friend list
    /// is not consulted here.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_RemoveFriend protocolData)
    {
        if (protocolData.uid <= 0) return Jalbevo.RESULT.DATA_ERROR;
        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// The checks run in order: there must be at least one player from the last battle to invite,
    /// then the pending-invite count and the friend count must each be below its maximum. Because
    /// the comparisons use &gt;=, a list already at the maximum (e.g. 50 of 50) counts as full.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AllInvite protocolData)
    {
        if (aPlayerData.GetLastBattlePlayers().Length <= 0)
            return Jalbevo.RESULT.NO_PLAYERS_CAN_INVITE;
        if (aPlayerData.GetFriendInviteDatas().Length >= Jalbevo.ALL_DEFINE.MAX_FRIEND_INVITE_NUM)
            return Jalbevo.RESULT.MY_FRIEND_INVITE_IS_FULL;
        if (aPlayerData.GetFriendDatas().Length >= Jalbevo.ALL_DEFINE.MAX_FRIEND_NUM)
            return Jalbevo.RESULT.MY_FRIEND_IS_FULL;
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_Invite protocolData)
    {
        // The comparison ignores case, so inviting "Taro" while named "taro" returns
        // INVITE_TAR_IS_ME before any other check runs.
        if(string.Compare(protocolData.name, aPlayerData.Name, true) == 0)
            return Jalbevo.RESULT.INVITE_TAR_IS_ME;
        Jalbevo.RESULT check = CheckErrorWord(protocolData.name);
        if (check != Jalbevo.RESULT.OK) return check;

        // Both limits are checked after the name has passed the word check, so an invalid name is
        // reported even when the lists are full.
        if (aPlayerData.GetFriendInviteDatas().Length >= Jalbevo.ALL_DEFINE.MAX_FRIEND_INVITE_NUM)
            return Jalbevo.RESULT.MY_FRIEND_INVITE_IS_FULL;

        Jalbevo.DB_FRIEND_DATA[] friends = aPlayerData.GetFriendDatas();
        if (friends.Length >= Jalbevo.ALL_DEFINE.MAX_FRIEND_NUM)
            return Jalbevo.RESULT.MY_FRIEND_IS_FULL;

        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_SendGift protocolData)
    {
        // 送った最大数に達していたら
        if (aPlayerData.GetAccountData.friend_gift_send >= Jalbevo.FRIEND_GIFT_DEFINE.MaxSend(aPlayerData.Score))
            return Jalbevo.RESULT.MY_FRIEND_GIFT_SEND_LIMIT;

        //ターゲットのフレンド情報
        Jalbevo.DB_FRIEND_DATA friend = aPlayerData.GetFriend(protocolData.tar_aid);
        // A tar_aid that is not in this player's friend data is treated as a data error rather
        // than a gift-specific result.
        if (friend == null)
            return Jalbevo.RESULT.DATA_ERROR;

        // 送ったことがあるなら
        if (friend.send_gift)
            return Jalbevo.RESULT.FRIEND_GIFT_ALREADY_SEND;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Applies the same score-based send limit as a single gift, then requires at least one friend
    /// whose send_gift flag is still false; otherwise it returns NO_FRIEND_GIFT_TARGET.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_SendAllGift protocolData)
    {
        // 送った最大数に達していたら
        if (aPlayerData.GetAccountData.friend_gift_send >= Jalbevo.FRIEND_GIFT_DEFINE.MaxSend(aPlayerData.Score))
            return Jalbevo.RESULT.MY_FRIEND_GIFT_SEND_LIMIT;

        // 送ったことがないフレンドがいないなら
        if (aPlayerData.GetFriendDatas().Where(data => data.send_gift == false).Count() <= 0 )
            return Jalbevo.RESULT.NO_FRIEND_GIFT_TARGET;

        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AcceptInvite protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AcceptAllInvite protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CancelInvite protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_QuestDone protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AchieveDone protocolData)
    {
        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// The store row must exist and be of type Ad, and the current time must have reached
    /// store_ad_reset; every failure, including an unfinished reset, is reported as DATA_ERROR.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_AdStore protocolData)
    {
        Jalbevo._STORE_ store = Jalbevo.XmlData<uint, Jalbevo._STORE_>.GetData(protocolData.xid);
        if (store == null) return Jalbevo.RESULT.DATA_ERROR;
        if (store.type != Jalbevo._STORE_.TYPE.Ad) return Jalbevo.RESULT.DATA_ERROR;
        if (aPlayerData.GetTime() < aPlayerData.GetAccountData.store_ad_reset) 
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Only the store row's type is checked: Coin and Ticket entries pass, and any other type, Ad
    /// included, is DATA_ERROR. The iOS overload below applies the same rule.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_BuyStoreGoogle protocolData)
    {
        Jalbevo._STORE_ store = Jalbevo.XmlData<uint, Jalbevo._STORE_>.GetData(protocolData.xid);
        if (store == null) return Jalbevo.RESULT.DATA_ERROR;
        if (store.type != Jalbevo._STORE_.TYPE.Coin && store.type != Jalbevo._STORE_.TYPE.Ticket) return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_BuyStoreIOS protocolData)
    {
        Jalbevo._STORE_ store = Jalbevo.XmlData<uint, Jalbevo._STORE_>.GetData(protocolData.xid);
        if (store == null) return Jalbevo.RESULT.DATA_ERROR;
        if (store.type != Jalbevo._STORE_.TYPE.Coin && store.type != Jalbevo._STORE_.TYPE.Ticket) return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// The "already in use" test runs before the master lookup, so it can answer for an xid even
    /// before its character row is examined. After that the row must exist, must not be a boss, and
    /// must be owned.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_SetPlayCharacter protocolData)
    {
        //すでに使用中
        if (aPlayerData.IsPlayCharacter(protocolData.xid))
            return Jalbevo.RESULT.ALREADY_USE_CHARACTER;

        //忍者ではないならエラー
        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(protocolData.xid);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (character.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;

        //もってない忍者ならエラー
        if (!aPlayerData.HaveCharacter(protocolData.xid))
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Mirrors the play-character check with the boss flag inverted: the xid must not already be
    /// the play boss, its row must exist and be a boss, and the player must own it.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_SetPlayBoss protocolData)
    {
        //すでに使用中
        if (aPlayerData.IsPlayBoss(protocolData.xid))
            return Jalbevo.RESULT.ALREADY_USE_CHARACTER;

        //ボスではないならエラー
        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(protocolData.xid);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!character.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;

        //もってない本体ならエラー
        if (!aPlayerData.HaveCharacter(protocolData.xid))
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Ad unlocks apply only to characters the player does not own yet, only once
    /// character_ad_reset is no longer in the future, and only for rows whose getType is AD.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CharacterAd protocolData)
    {
        //これは弾くようにしよう
        if (aPlayerData.HaveCharacter(protocolData.xid))
            return Jalbevo.RESULT.DATA_ERROR;

        if (aPlayerData.GetAccountData.character_ad_reset > aPlayerData.GetTime())
            return Jalbevo.RESULT.CHARACTER_AD_RESET_NOT_DONE;

        //チェック
        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(protocolData.xid);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (character.getType != Jalbevo._CHARACTER_.CHAR_GET_TYPE.AD)
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// A Gold purchase requires an unowned character whose row has getType Gold, and points of at
    /// least getValue; equal points pass, e.g. 500 points against a price of 500 returns OK.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_BuyCharacter protocolData)
    {
        //これは弾くようにしよう
        if (aPlayerData.HaveCharacter(protocolData.xid))
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(protocolData.xid);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;

        if (character.getType != Jalbevo._CHARACTER_.CHAR_GET_TYPE.Gold)
            return Jalbevo.RESULT.DATA_ERROR;

        if (aPlayerData.GetPoint() < character.getValue)
            return Jalbevo.RESULT.NO_POINT;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// 言葉の文字数オーバー、禁止文字が含まれてたらエラー
    /// </summary>
    /// <returns></returns>
    public static Jalbevo.RESULT CheckErrorWord(params string[] str)
    {
        // 言葉
        for (int ix = 0; ix < str.Length; ++ix)
        {
            // Each string is checked in array order, and the first failure ends the whole check;
            // an empty array returns OK. Length is tested before content, so a 1001-character
            // string reports STRING_TOO_LONG even if it also holds banned characters.
            if (str[ix].Length > 1000)
            {
                return Jalbevo.RESULT.STRING_TOO_LONG;
            }

            // 禁止文字チェック
            if (Jalbevo.FuncClass.IsWrapWord(str[ix]))
            {
                return Jalbevo.RESULT.WRAP_WORD;
            }
            if (Jalbevo.FuncClass.IsSpecialWord(str[ix]))
            {
                return Jalbevo.RESULT.SPECIAL_WORD;
            }
            // Emoji are reported with the same SPECIAL_WORD code as special characters, so the
            // client cannot tell the two cases apart.
            if (Jalbevo.FuncClass.IsEmoji(str[ix]))
            {
                return Jalbevo.RESULT.SPECIAL_WORD;
            }
        }
        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Performs no validation for this request type.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CreateBattle aActionData)
    {
        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CreateSingleBattle aActionData)
    {
        //ステージデータがない
        Jalbevo._STAGE_ stageXML = Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData(aActionData.stage);
        // The stage row must exist and be a Single-mode stage, and CanPlayStage must accept it for
        // this player; then the character row must exist and be a key in the player's owned
        // m_CharacterDatas.
        if (stageXML == null || stageXML.m_Mode != Jalbevo.B2C_CreateBattle.Mode.Single)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!aPlayerData.CanPlayStage(stageXML))
            return Jalbevo.RESULT.DATA_ERROR;

        //キャラがない
        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(aActionData.character);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!aPlayerData.m_CharacterDatas.ContainsKey(aActionData.character))
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// Uses the same stage checks as a normal single battle, but the ownership test is reversed:
    /// the character must exist in master data and must not be among the player's owned characters.
    /// </summary>
    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CreateSingleBattleAd aActionData)
    {
        //ステージデータがない
        Jalbevo._STAGE_ stageXML = Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData(aActionData.stage);
        if (stageXML == null || stageXML.m_Mode != Jalbevo.B2C_CreateBattle.Mode.Single)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!aPlayerData.CanPlayStage(stageXML))
            return Jalbevo.RESULT.DATA_ERROR;
        if (!aPlayerData.CanPlayStage(stageXML))
            return Jalbevo.RESULT.DATA_ERROR;

        //キャラがない
        Jalbevo._CHARACTER_ character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(aActionData.character);
        if (character == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (aPlayerData.m_CharacterDatas.ContainsKey(aActionData.character))
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache aPlayerData, Jalbevo.C2B_CreateActivityBattle aActionData)
    {
        //ステージデータがない
        Jalbevo._STAGE_ stageXML = Jalbevo.XmlData<uint, Jalbevo._STAGE_>.GetData(aActionData.stage);
        if (stageXML == null)
            return Jalbevo.RESULT.DATA_ERROR;
        // Activity battles accept only stages whose mode is Irairabou or CollectCoin. The player's
        // class index must then reach the stage's m_Class, and the account's tickets must cover
        // m_Ticket; equal values pass both tests.
        if (stageXML.m_Mode != Jalbevo.B2C_CreateBattle.Mode.Irairabou &&
            stageXML.m_Mode != Jalbevo.B2C_CreateBattle.Mode.CollectCoin)
            return Jalbevo.RESULT.DATA_ERROR;

        if (aPlayerData.ClassData.index < stageXML.m_Class)
            return Jalbevo.RESULT.CLASS_NOT_ENOUGH;
        if (aPlayerData.GetAccountData.ticket < stageXML.m_Ticket)
            return Jalbevo.RESULT.TICKET_NOT_ENOUGH;

        return Jalbevo.RESULT.OK;
    }

    public static Jalbevo.RESULT Check(PlayerDataCache playerData, Jalbevo.C2B_AddBattleReward protocol)
    {
        // The reward is rejected only when both the last battle's coin and its score are zero;
        // either one being non-zero is enough to pass.
        if (playerData.GetAccountData.lastBattleCoin == 0 && playerData.GetAccountData.lastBattleScore == 0)
        {
            return Jalbevo.RESULT.NO_ADDITION_SCORE_OR_COIN;
        }

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// キャラクター作成系
    /// </summary>
    /// <param name="checkData"></param>
    /// <returns></returns>
    public static Jalbevo.RESULT Check(Jalbevo.C2M_CreateRole checkData)
    {
        //バージョンチェック
        if (checkData.version != "1.0") return Jalbevo.RESULT.PROJECT_VERSION_WRONG;

        //名前が入っていない場合はエラー
        if (checkData.name == string.Empty) return Jalbevo.RESULT.NAME_IS_NULL;

        // The order matters: the generic length and character check runs first, then the
        // filter-word and reserved-word checks. A name that fails several tests reports the first
        // of these.
        Jalbevo.RESULT check = CheckErrorWord(checkData.name);
        if (check != Jalbevo.RESULT.OK) return check;

        //禁止文字が含まれているならエラー
        if (Jalbevo.FuncClass.IsFilterWord(checkData.name))
            return Jalbevo.RESULT.FILTER_WORD;

        //予約語ならエラー
        if (Jalbevo.FuncClass.IsReservedWord(checkData.name))
            return Jalbevo.RESULT.RESERVED_WORD;

        //文字数チェック
        int length = 0;
        // Name width is weighted: characters that NotEngOrNum flags count 2 and the rest count 1.
        // For example, "ab" followed by two kanji scores 1+1+2+2 = 6, which is then compared with
        // NAME_BYTE_MAX.
        foreach (char one in checkData.name)
            length += Jalbevo.FuncClass.NotEngOrNum(one.ToString()) ? 2 : 1;
        if (length > Jalbevo.ALL_DEFINE.NAME_BYTE_MAX) return Jalbevo.RESULT.NAME_TOO_LONG;

        //キャラクターチェック
        uint array = checkData.charXid;
        bool breakIsFlag = false;
        // charXid is valid only if it equals the value of one of the _VALUE_ rows listed in
        // CREATE_ROLE_CHARACTER; missing rows are skipped, and the int cast lets the unsigned id
        // be compared with the row's value.
        for (int ix = 0; ix < Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER.Length; ix++)
        {
            Jalbevo._VALUE_ charAssetBundle = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER[ix]);
            if (charAssetBundle == null) continue;
            if ((int)array == charAssetBundle.value) { breakIsFlag = true; break; }
        }

        if (!breakIsFlag) 
            return Jalbevo.RESULT.DATA_ERROR;

        // Even when charXid is in the allowed list, its character row must exist and must not be a
        // boss.
        Jalbevo._CHARACTER_ initCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(array);
        if (initCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;

        //鬼は選択できないようにする
        if (initCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;

        //初期ボスがボスでなければエラー
        Jalbevo._VALUE_ initBossChar = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_BOSS);
        // This check depends only on server data: the CREATE_ROLE_BOSS value row must exist and
        // point to a character row flagged as a boss, or every role creation fails with
        // DATA_ERROR.
        if (initBossChar == null)
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ initbossCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData((uint)initBossChar.value);
        if (initbossCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!initbossCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;


        //国チェック
        Jalbevo._COUNTRY_ country = Jalbevo.XmlData<uint, Jalbevo._COUNTRY_>.GetData(checkData.countryXid);
        // The final test only requires that countryXid names an existing country row.
        if (country == null)
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// キャラクター作成系 Facebook
    /// </summary>
    /// <param name="checkData"></param>
    /// <returns></returns>
    public static Jalbevo.RESULT Check(Jalbevo.C2M_FBCreateRole checkData)
    {
        //バージョンチェック
        if (checkData.version != "1.0") return Jalbevo.RESULT.PROJECT_VERSION_WRONG;

        //名前が入っていない場合はエラー
        if (checkData.name == string.Empty) return Jalbevo.RESULT.NAME_IS_NULL;

        // Runs the same sequence as the plain role creation: version "1.0", non-empty name, word
        // check, filter and reserved words, weighted length, allowed starting character,
        // configured boss, and country.
        Jalbevo.RESULT check = CheckErrorWord(checkData.name);
        if (check != Jalbevo.RESULT.OK) return check;

        //禁止文字が含まれているならエラー
        if (Jalbevo.FuncClass.IsFilterWord(checkData.name))
            return Jalbevo.RESULT.FILTER_WORD;

        //予約語ならエラー
        if (Jalbevo.FuncClass.IsReservedWord(checkData.name))
            return Jalbevo.RESULT.RESERVED_WORD;

        //文字数チェック
        int length = 0;
        foreach (char one in checkData.name)
            length += Jalbevo.FuncClass.NotEngOrNum(one.ToString()) ? 2 : 1;
        if (length > Jalbevo.ALL_DEFINE.NAME_BYTE_MAX) return Jalbevo.RESULT.NAME_TOO_LONG;

        //キャラクターチェック
        uint array = checkData.charXid;
        bool breakIsFlag = false;
        for (int ix = 0; ix < Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER.Length; ix++)
        {
            Jalbevo._VALUE_ charAssetBundle = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER[ix]);
            if (charAssetBundle == null) continue;
            if ((int)array == charAssetBundle.value) { breakIsFlag = true; break; }
        }

        if (!breakIsFlag)
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ initCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(array);
        if (initCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;

        //鬼は選択できないようにする
        if (initCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;


        //初期ボスがボスでなければエラー
        Jalbevo._VALUE_ initBossChar = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_BOSS);
        if (initBossChar == null)
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ initbossCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData((uint)initBossChar.value);
        if (initbossCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!initbossCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;

        //国チェック
        Jalbevo._COUNTRY_ country = Jalbevo.XmlData<uint, Jalbevo._COUNTRY_>.GetData(checkData.countryXid);
        if (country == null)
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }

    /// <summary>
    /// キャラクター作成系 Twitter
    /// </summary>
    /// <param name="checkData"></param>
    /// <returns></returns>
    public static Jalbevo.RESULT Check(Jalbevo.C2M_TwitterCreateRole checkData)
    {
        //バージョンチェック
        if (checkData.version != "1.0") return Jalbevo.RESULT.PROJECT_VERSION_WRONG;

        //名前が入っていない場合はエラー
        if (checkData.name == string.Empty) return Jalbevo.RESULT.NAME_IS_NULL;

        // Runs the same sequence as the plain role creation, step for step; a change to one of the
        // three overloads has to be repeated in the other two to keep them in agreement.
        Jalbevo.RESULT check = CheckErrorWord(checkData.name);
        if (check != Jalbevo.RESULT.OK) return check;

        //禁止文字が含まれているならエラー
        if (Jalbevo.FuncClass.IsFilterWord(checkData.name))
            return Jalbevo.RESULT.FILTER_WORD;

        //予約語ならエラー
        if (Jalbevo.FuncClass.IsReservedWord(checkData.name))
            return Jalbevo.RESULT.RESERVED_WORD;

        //文字数チェック
        int length = 0;
        foreach (char one in checkData.name)
            length += Jalbevo.FuncClass.NotEngOrNum(one.ToString()) ? 2 : 1;
        if (length > Jalbevo.ALL_DEFINE.NAME_BYTE_MAX) return Jalbevo.RESULT.NAME_TOO_LONG;

        //キャラクターチェック
        uint array = checkData.charXid;
        bool breakIsFlag = false;
        for (int ix = 0; ix < Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER.Length; ix++)
        {
            Jalbevo._VALUE_ charAssetBundle = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_CHARACTER[ix]);
            if (charAssetBundle == null) continue;
            if ((int)array == charAssetBundle.value) { breakIsFlag = true; break; }
        }

        if (!breakIsFlag)
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ initCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(array);
        if (initCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;

        //鬼は選択できないようにする
        if (initCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;


        //初期ボスがボスでなければエラー
        Jalbevo._VALUE_ initBossChar = Jalbevo.XmlData<uint, Jalbevo._VALUE_>.GetData(Jalbevo.ALL_DEFINE.CREATE_ROLE_BOSS);
        if (initBossChar == null)
            return Jalbevo.RESULT.DATA_ERROR;

        Jalbevo._CHARACTER_ initbossCharacter = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData((uint)initBossChar.value);
        if (initbossCharacter == null)
            return Jalbevo.RESULT.DATA_ERROR;
        if (!initbossCharacter.isBoss)
            return Jalbevo.RESULT.DATA_ERROR;

        //国チェック
        Jalbevo._COUNTRY_ country = Jalbevo.XmlData<uint, Jalbevo._COUNTRY_>.GetData(checkData.countryXid);
        if (country == null)
            return Jalbevo.RESULT.DATA_ERROR;

        return Jalbevo.RESULT.OK;
    }
}
