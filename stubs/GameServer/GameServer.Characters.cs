// The game server's character, boss, ad and store requests: set the played character or boss, buy
// a character with coins, unlock one by ads, coins for an ad, the ad store and store purchases.
// Values the code names no unit or place for:
// - CHARACTER_AD_CD counts seconds; AD_STORE_TIME counts ticks (a day).
// - Coins from ads and the ad store, and a purchase's bonus, are free coins (freepoint, totalpoint,
//   quest_totalpoint); a purchase's coins are paid coins (point, total_purchase_point,
//   quest_purchase_point); a ticket row adds its coins as tickets.
// - A purchase's transaction is the TransactionID of the Unity IAP receipt the client sends.
using System;
using System.Collections;
using System.Text.Json;
using Jalbevo;

public partial class GameServer
{
    static DB_PLAY_CHARACTER_DATA PlayData(PlayerDataCache player)
    {
        var account = player.GetAccountData;
        return new DB_PLAY_CHARACTER_DATA { aid = account.aid, play_character = account.play_character, play_boss = account.play_boss };
    }

    /// <summary>
    /// Gives the character and plays it, as the client does on a purchase or an ad unlock.
    /// </summary>
    static DB_CHARACTER_DATA Grant(PlayerDataCache player, _CHARACTER_ character)
    {
        var account = player.GetAccountData;
        var data = new DB_CHARACTER_DATA { uid = account.aid * 1000 + character.id, aid = account.aid, xid = character.id };
        player.UpdateData(data);
        if (character.isBoss) account.play_boss = character.id;
        else account.play_character = character.id;
        return data;
    }

    /// <summary>
    /// Coins the player earned (not paid for): free, total and the day's quest count.
    /// </summary>
    static void AddFreeCoins(DB_ACCOUNT_DATA account, int coins)
    {
        account.freepoint += coins;
        account.totalpoint += coins;
        account.quest_totalpoint += coins;
    }

    protected override IEnumerator OnC2B_SetPlayCharacter(CommunicationBase e, C2B_SetPlayCharacter protocol)
    {
        var player = PlayerOf(e);
        var result = CheckActionTask.Check(player, protocol);
        if (result == RESULT.OK) player.GetAccountData.play_character = protocol.xid;
        Reply(e, new B2C_SetPlayCharacter { result = (uint)result, data = PlayData(player) });
        yield break;
    }

    protected override IEnumerator OnC2B_SetPlayBoss(CommunicationBase e, C2B_SetPlayBoss protocol)
    {
        var player = PlayerOf(e);
        var result = CheckActionTask.Check(player, protocol);
        if (result == RESULT.OK) player.GetAccountData.play_boss = protocol.xid;
        Reply(e, new B2C_SetPlayBoss { result = (uint)result, data = PlayData(player) });
        yield break;
    }

    protected override IEnumerator OnC2B_BuyCharacter(CommunicationBase e, C2B_BuyCharacter protocol)
    {
        var player = PlayerOf(e);
        var result = CheckActionTask.Check(player, protocol);
        if (result != RESULT.OK)
        {
            Reply(e, new B2C_BuyCharacter { result = (uint)result });
            yield break;
        }
        var character = XmlData<uint, _CHARACTER_>.GetData(protocol.xid);
        player.CostPoint(character.getValue);
        var charData = Grant(player, character);
        Reply(e, new B2C_BuyCharacter { result = (uint)RESULT.OK, coinData = player.CoinData, charData = charData });
    }

    /// <summary>
    /// Counts the watch; at the character's get_value watches it is granted.
    /// </summary>
    protected override IEnumerator OnC2B_CharacterAd(CommunicationBase e, C2B_CharacterAd protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        var result = CheckActionTask.Check(player, protocol);
        if (result != RESULT.OK)
        {
            Reply(e, new B2C_CharacterAd { result = (uint)result });
            yield break;
        }
        var character = XmlData<uint, _CHARACTER_>.GetData(protocol.xid);
        var ad = player.GetCharacterAd(protocol.xid) ?? new DB_CHARACTER_AD_DATA { uid = account.aid * 1000 + protocol.xid, aid = account.aid, xid = protocol.xid };
        ad.times++;
        account.total_advertise++;
        account.quest_advertise++;
        account.character_ad_reset = DateTime.Now.AddSeconds(ALL_DEFINE.CHARACTER_AD_CD);
        var reply = new B2C_CharacterAd
        {
            result = (uint)RESULT.OK,
            character_ad_reset = account.character_ad_reset,
            total_advertise = account.total_advertise,
            quest_advertise = account.quest_advertise,
            AdData = ad,
        };
        if (ad.times >= character.getValue)
        {
            player.RemoveData(ad);
            reply.charData = Grant(player, character);
        }
        else player.UpdateData(ad);
        Reply(e, reply);
    }

    protected override IEnumerator OnC2B_Advertise(CommunicationBase e, C2B_Advertise protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        var result = CheckActionTask.Check(player, protocol);
        if (result == RESULT.OK)
        {
            AddFreeCoins(account, _VALUE_.GetValue(ALL_DEFINE.AD_COIN));
            account.advertise = DateTime.Now;
            account.total_advertise++;
            account.quest_advertise++;
        }
        Reply(e, new B2C_Advertise
        {
            result = (uint)result,
            advertise = account.advertise,
            total_advertise = account.total_advertise,
            quest_advertise = account.quest_advertise,
            coinData = player.CoinData,
        });
        yield break;
    }

    protected override IEnumerator OnC2B_AdStore(CommunicationBase e, C2B_AdStore protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        var result = CheckActionTask.Check(player, protocol);
        if (result == RESULT.OK)
        {
            AddFreeCoins(account, XmlData<uint, _STORE_>.GetData(protocol.xid).coin);
            account.total_advertise++;
            account.quest_advertise++;
            account.store_ad_reset = DateTime.Now.AddTicks(ALL_DEFINE.AD_STORE_TIME);
        }
        Reply(e, new B2C_AdStore
        {
            result = (uint)result,
            AdStoreData = new DB_AD_STORE_DATA
            {
                aid = account.aid,
                store_ad_reset = account.store_ad_reset,
                freepoint = account.freepoint,
                totalpoint = account.totalpoint,
                quest_totalpoint = account.quest_totalpoint,
                total_advertise = account.total_advertise,
                quest_advertise = account.quest_advertise,
            },
        });
        yield break;
    }

    /// <summary>
    /// The transaction named in a Unity IAP receipt ({"Store":…,"TransactionID":…,"Payload":…}),
    /// or empty.
    /// </summary>
    static string TransactionOf(string receipt)
    {
        try
        {
            JsonElement id;
            using (var json = JsonDocument.Parse(receipt))
                return json.RootElement.TryGetProperty("TransactionID", out id) ? id.GetString() ?? string.Empty : string.Empty;
        }
        catch (JsonException) { return string.Empty; }
    }

    /// <summary>
    /// A paid store row (the client sends the receipt in transaction_id): its coins and bonus, or
    /// its tickets.
    /// </summary>
    protected override IEnumerator OnC2B_BuyStoreGoogle(CommunicationBase e, C2B_BuyStoreGoogle protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        var transaction = TransactionOf(protocol.transaction_id);
        var result = CheckActionTask.Check(player, protocol);
        if (result == RESULT.OK && transaction == string.Empty) result = RESULT.DATA_ERROR;
        if (result == RESULT.OK)
        {
            var store = XmlData<uint, _STORE_>.GetData(protocol.xid);
            if (store.type == _STORE_.TYPE.Ticket) account.ticket += store.coin;
            else
            {
                account.point += store.coin;
                account.total_purchase_point += store.coin;
                account.quest_purchase_point += store.coin;
                AddFreeCoins(account, store.bouns);
            }
        }
        Reply(e, new B2C_BuyStoreGoogle { result = (uint)result, transaction_id = transaction, coinData = player.CoinData, ticket = account.ticket });
        yield break;
    }
}
