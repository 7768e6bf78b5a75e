using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbevo;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Characters, bosses, ads and the store, from the lobby of a new guest against the game-server
/// stand-in over loopback.
/// </summary>
public class CharacterTests
{
    /// <summary>
    /// A first start that creates a guest with the first character (Cat) and the starting boss.
    /// </summary>
    static void Lobby()
    {
        BattleTests.NewGuest();
        Assert.Equal(1u, Account.play_character);
    }

    static DB_ACCOUNT_DATA Account { get { return GData.g_PlayerData.GetAccountData; } }

    /// <summary>
    /// Taps OK on the tip that comes, and returns its text.
    /// </summary>
    static string Tip()
    {
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5), GameRun.Look());
        string text = GeneralWnd<TipWnd>.g_Self.m_Comment.text;
        GameRun.Do("tap TipWnd UI_OK");
        return text;
    }

    static string Text(uint id) { return _STRINGDATA_.GetString(SystemLanguage.English, id); }

    /// <summary>
    /// The lobby's ad for coins (MainWnd.UI_ADBtn), confirmed; returns the tip.
    /// </summary>
    static string WatchAdForCoins()
    {
        GameRun.Do("tap MainWnd UI_ADBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        return Tip();
    }

    static void OpenCharacters()
    {
        GameRun.Do("tap MainWnd UI_Character");
        Card(1);
    }

    /// <summary>
    /// The listed card of that character, as the Player names it (Class#n).
    /// </summary>
    static string Card(uint xid)
    {
        Func<List<CharObj>> cards = () => UnityEngine.Object.FindObjectsOfType<CharObj>().OrderBy(c => c.GetInstanceID()).ToList();
        Assert.True(GameRun.RunUntil(() => cards().Any(c => c.Xid == xid), 5), GameRun.Look());
        return "CharObj#" + (cards().FindIndex(c => c.Xid == xid) + 1);
    }

    /// <summary>
    /// Buys the character on its card with coins, and closes the window that shows it.
    /// </summary>
    static void Buy(uint xid)
    {
        GameRun.Do("tap " + Card(xid) + " UI_CoinBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<GetCharWnd>.g_Self != null, 5), GameRun.Look());
        GameRun.Do("tap GetCharWnd UI_Close");
    }

    static void UseCard(uint xid)
    {
        GameRun.Do("tap " + Card(xid) + " UI_WaitBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
    }

    static void OpenStore()
    {
        GameRun.Do("tap MainWnd UI_BuyCoinBtn");
        Assert.True(GameRun.RunUntil(() => UnityEngine.Object.FindObjectsOfType<BuyCoinObj>().Count(o => o.StoreXml != null) == 3, 5), GameRun.Look());
        GameRun.RunUntil(() => false, 0.1f);
    }

    static void BuyInStore(uint xid)
    {
        GameRun.Do("tap BuyCoinWnd SelectObj " + xid);
        GameRun.Do("tap BuyCoinWnd UI_Buy");
    }

    [Fact]
    public void SetPlayedCharacterAndBoss()
    {
        Lobby();
        WatchAdForCoins();
        OpenStore();
        BuyInStore(1);
        Tip();
        GameRun.Do("tap BuyCoinWnd UI_Close");
        OpenCharacters();
        Assert.Contains("1/6", GameRun.Look());
        Buy(2);
        Assert.Equal(2u, Account.play_character);
        UseCard(1);
        Assert.True(GameRun.RunUntil(() => Account.play_character == 1, 5), GameRun.Look());

        // A card swiped to the next one and left while it slides in leaves no card behind for the
        // next card shown.
        GameRun.Do("tap CharWnd SelectObj 1");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CharWnd>.g_Self.InfoMoveReady, 5));
        GeneralWnd<CharWnd>.g_Self.ChangeInfoObj(true);
        GameRun.RunUntil(() => false, 0.1f);
        GameRun.Do("tap CharWnd UI_ReturnBtn");
        GameRun.Do("tap CharWnd SelectObj 1");
        GameRun.RunUntil(() => false, 0.5f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CharInfoObj>());
        GameRun.Do("tap CharWnd UI_ReturnBtn");

        GameRun.Do("tap CharWnd UI_BossBtn");
        GameRun.RunUntil(() => false, 0.5f);
        Assert.Contains("1/2", GameRun.Look());
        Buy(101);
        Assert.Equal(101u, Account.play_boss);
        UseCard(100);
        Assert.True(GameRun.RunUntil(() => Account.play_boss == 100, 5), GameRun.Look());

        // The server kept both: a second start signs in with them.
        GameRun.Do("tap CharWnd UI_ReturnBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 5));
        GameRun.Start(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10), GameRun.Look());
        Assert.Equal(1u, Account.play_character);
        Assert.Equal(100u, Account.play_boss);
    }

    [Fact]
    public void CharacterInUseIsRefused()
    {
        Lobby();
        OpenCharacters();
        UseCard(1);
        Assert.Equal(Text((uint)RESULT.ALREADY_USE_CHARACTER), Tip());
    }

    [Fact]
    public void BuyCharacterWithCoins()
    {
        Lobby();
        WatchAdForCoins();
        OpenCharacters();
        Buy(2);
        Assert.True(GData.g_PlayerData.HaveCharacter(2));
        Assert.Equal(0, GData.g_PlayerData.GetPoint());
        Assert.Equal(2, Account.costpoint);
        Assert.Contains("2/6", GameRun.Look());
    }

    [Fact]
    public void TooFewCoinsIsRefusedBeforeSending()
    {
        Lobby();
        OpenCharacters();
        GameRun.Do("tap " + Card(2) + " UI_CoinBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GeneralWnd<LoadingWnd>.g_Self == null);
        Assert.Equal(Text((uint)RESULT.NO_POINT), Tip());
        Assert.False(GData.g_PlayerData.HaveCharacter(2));
    }

    [Fact]
    public void UnlockCharacterByAds()
    {
        Lobby();
        OpenCharacters();
        GameRun.Do("tap " + Card(6) + " UI_ADBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.Equal(Text(95), Tip());
        Assert.Equal(1u, GData.g_PlayerData.GetCharacterAdTimes(6));
        Assert.True(GameRun.RunUntil(() => GameRun.Look().Contains("00:00:"), 3), GameRun.Look());

        // During the cooldown the button does nothing; after it the second watch unlocks.
        GameRun.Do("tap " + Card(6) + " UI_ADBtn");
        Assert.True(GeneralWnd<YesNoWnd>.g_Self == null);
        GameRun.RunUntil(() => false, ALL_DEFINE.CHARACTER_AD_CD + 1);
        GameRun.Do("tap " + Card(6) + " UI_ADBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<GetCharWnd>.g_Self != null, 5), GameRun.Look());
        Assert.True(GData.g_PlayerData.HaveCharacter(6));
        Assert.Equal(6u, Account.play_character);
        Assert.Equal(2, Account.total_advertise);
    }

    [Fact]
    public void WatchAdForCoinsThenWaitTheInterval()
    {
        Lobby();
        Assert.Equal(string.Format(Text(134), 2), WatchAdForCoins());
        Assert.Equal(2, GData.g_PlayerData.GetPoint());
        Assert.Equal("2", GeneralWnd<MainWnd>.g_Self.m_Coin.text);
        Assert.Equal(1, Account.total_advertise);

        Assert.Equal(Text((uint)RESULT.ADVERTISE_INTERVAL), WatchAdForCoins());
        Assert.Equal(2, GData.g_PlayerData.GetPoint());
    }

    [Fact]
    public void AdStoreGivesCoinsThenCountsDown()
    {
        Lobby();
        OpenStore();
        BuyInStore(1);
        Assert.Equal(string.Format(Text(134), 2), Tip());
        Assert.Equal(2, GData.g_PlayerData.GetPoint());
        Assert.True(Account.store_ad_reset > DateTime.Now.AddHours(23));
        Assert.True(GameRun.RunUntil(() => GameRun.Look().Contains("23:59:5"), 3), GameRun.Look());
    }

    [Fact]
    public void PaidRowsShowTheirPriceAndTheBillingAnswersUnpaid()
    {
        Lobby();
        OpenStore();
        var coinTile = UnityEngine.Object.FindObjectsOfType<BuyCoinObj>().Single(o => o.StoreXml != null && o.StoreXml.id == 2);
        Assert.Equal("USD", coinTile.m_BuyCurrency.text);
        Assert.Equal("0.99", coinTile.m_BuyPrice.text);
        BuyInStore(2);
        GameRun.RunUntil(() => false, 0.5f);
        Assert.True(GeneralWnd<LoadingWnd>.g_Self == null);
        Assert.True(GeneralWnd<TipWnd>.g_Self == null);
        Assert.Equal(0, GData.g_PlayerData.GetPoint());
    }

    /// <summary>
    /// A store that takes payment, as Unity IAP does on a device: each purchase is paid and handed
    /// to the listener with a transaction and its receipt. The billing stand-in never pays; only
    /// this test store does.
    /// </summary>
    class PaidStore : IStoreController, IExtensionProvider
    {
        readonly IStoreController m_Store;
        public readonly List<string> Confirmed = new List<string>();
        public PaidStore(IStoreController store) { m_Store = store; }
        public ProductCollection products { get { return m_Store.products; } }
        public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId), null); }

        public void InitiatePurchase(Product product, string payload)
        {
            string id = "GPA." + Guid.NewGuid();
            Set(product, "transactionID", id);
            Set(product, "receipt", "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + id + "\",\"Payload\":\"" + payload + "\"}");
            var args = new PurchaseEventArgs();
            Set(args, "purchasedProduct", product);
            GameMainObj.g_Purchaser.ProcessPurchase(args);
        }

        public void ConfirmPendingPurchase(Product product) { Confirmed.Add(product.transactionID); }
        public T GetExtension<T>() where T : IStoreExtension { return default(T); }
        static void Set(object o, string property, object value) { o.GetType().GetProperty(property).SetValue(o, value); }
    }

    [Fact]
    public void PaidPurchaseAddsCoinsOrTickets()
    {
        Lobby();
        OpenStore();
        var field = typeof(CompleteProject.Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static);
        var unpaid = (IStoreController)field.GetValue(null);
        var paid = new PaidStore(unpaid);
        GameMainObj.g_Purchaser.OnInitialized(paid, paid);
        try
        {
            int tickets = Account.ticket;
            BuyInStore(2);
            Assert.Equal(string.Format(Text(134), 110), Tip());
            Assert.Equal(100, Account.point);
            Assert.Equal(10, Account.freepoint);
            BuyInStore(3);
            Assert.Equal(string.Format(Text(222), 5, tickets + 5), Tip());
            Assert.Equal(2, paid.Confirmed.Count(id => id.StartsWith("GPA.")));
        }
        finally { GameMainObj.g_Purchaser.OnInitialized(unpaid, (IExtensionProvider)unpaid); }
    }
}
