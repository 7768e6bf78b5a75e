using System;
using System.Collections.Generic;
using Jalbevo;
using UnityEngine;

/// <summary>
/// The signed-in player's data on the client: PlayerDataCache on the server's clock, with what
/// the lobby shows beside it (the leading countries, the rankings last fetched, Facebook heads).
/// </summary>
public class ClientPlayerDataCache : PlayerDataCache
{
    protected TimeSpan m_ServerTimeOffset;
    protected Dictionary<string, Sprite> m_FacebookSprites = new Dictionary<string, Sprite>();

    public B2C_LeadCountry m_LeadCountry;
    public M2C_RankPlayer m_RankPlayerThisWeek, m_RankPlayerLastWeek;
    public M2C_RankCountry m_RankCountryThisWeek, m_RankCountryLastWeek;
    public M2C_RankFriend m_RankFriendThisWeek, m_RankFriendLastWeek;
    public M2C_RankIrairabou m_RankIrairabou;
    public M2C_RankCollectCoin m_RankCollectCoin;

    /// <summary>
    /// From now on GetTime runs on the server's clock, which reads serverTime now.
    /// </summary>
    public void SetTime(DateTime serverTime)
    {
        m_ServerTimeOffset = serverTime - DateTime.Now;
    }

    public override DateTime GetTime()
    {
        return DateTime.Now + m_ServerTimeOffset;
    }

    public Sprite GetFacebookSrpite(string fb_uid)
    {
        Sprite sprite;
        m_FacebookSprites.TryGetValue(fb_uid, out sprite);
        return sprite;
    }

    public void SetFacebookSrpite(string fb_uid, Sprite sprite)
    {
        m_FacebookSprites[fb_uid] = sprite;
    }

    /// <summary>
    /// Back to the lobby: the other windows close and MainWnd opens.
    /// </summary>
    public void RestoreMainFocus()
    {
        MainScreen.ChangeFocusWnd(() =>
        {
            GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
            GeneralWnd<MainWnd>.g_Self.ObjShow(true);
        }, false);
    }
}
