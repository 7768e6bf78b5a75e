/*
 * A list row for one friend, showing name, flag, class, a head picture, online or last-login state
 * and a gift button. SetData reads the friend entry and its info record. It picks a Facebook
 * picture, cached or fetched through the Graph API, when the open FriendWnd marks the friend as a
 * Facebook friend, and the character head otherwise. The gift button and icon are grayed when a
 * gift was already sent, using per-row gray copies of their default materials that are destroyed
 * with the row. UI_Gift runs a coroutine that checks the request, sends it and waits on the
 * network result.
 */
using Jalbevo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendObj : GeneralObj
{
    public Text m_PlayerName;
    public Text m_Online;
    public Text m_LoginTime;

    public Image m_Flag;
    public Image m_Class;
    public Image m_Head;
    public Image m_FBHead;

    public Image m_GiftBtn;
    public Image m_GiftIcon;

    /// <summary>
    /// The friend's account id; UI_ShowInfo and SendGift read it back.
    /// </summary>
    public long FriendAid { get; private set; }

    public Shader m_GrayShader;
    /// <summary>
    /// Maps each source material to its gray copy, so every distinct default material is copied
    /// only once per row.
    /// </summary>
    protected Dictionary<Material, Material> m_GrayMats = new Dictionary<Material, Material>();

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_Online.GetString(157U);
    }

    public void SetData(DB_FRIEND_DATA friendData)
    {
        FriendAid = friendData.tar_aid;
        DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(friendData.tar_aid);
        if (info != null)
        {
            m_PlayerName.text = info.name;
            m_Flag.GetCountry(info.country);
            m_Class.GetClass(info.ClassData.index);
            m_Flag.gameObject.SetActive(true);
            m_Class.gameObject.SetActive(true);
            m_FBHead.gameObject.SetActive(false);
            m_Head.gameObject.SetActive(false);
            // The Facebook check is skipped when no FriendWnd is open, so the character head is
            // used instead.
            if (GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<FriendWnd>.g_Self.IsFBFriend(info.aid))
            {
                m_FBHead.gameObject.SetActive(true);
                // A sprite cached on the player data is reused before any network request is made.
                Sprite fb = GData.g_PlayerData.GetFacebookSrpite(info.fb_uid);
                if (fb != null)
                {
                    m_FBHead.sprite = fb;
                }
                else
                {
                    // An asynchronous request for the large profile picture. If a texture comes
                    // back, the callback builds a sprite from the whole texture and caches it by
                    // fb_uid for later rows.
                    Facebook.Unity.FB.API(string.Format("/{0}/picture?type=large", info.fb_uid), Facebook.Unity.HttpMethod.GET, r =>
                    {
                        if (r.Texture != null)
                        {
                            m_FBHead.sprite = Sprite.Create(r.Texture, new Rect(0, 0, r.Texture.width, r.Texture.height), Vector2.zero);
                            GData.g_PlayerData.SetFacebookSrpite(info.fb_uid, m_FBHead.sprite);
                        }
                    });
                }
            }
            else
            {
                m_Head.gameObject.SetActive(true);
                m_Head.GetHead(info.play_character);
            }

            // A bypass value above 0 counts as online; otherwise the last-login time is shown
            // instead.
            if (info.bypass > 0)
            {
                m_Online.gameObject.SetActive(true);
                m_LoginTime.gameObject.SetActive(false);
            }
            else
            {
                m_Online.gameObject.SetActive(false);
                m_LoginTime.gameObject.SetActive(true);
                m_LoginTime.GetLastLogin(info.login_time);
            }
        }
        else
        {
            m_Head.gameObject.SetActive(false);
            m_Flag.gameObject.SetActive(false);
            m_Class.gameObject.SetActive(false);
            m_Online.gameObject.SetActive(false);
        }
        // A true send_gift grays both the button and the icon; false restores their default
        // materials.
        SetGrayImage(friendData.send_gift, m_GiftBtn, m_GiftIcon);
    }

    protected Material GetGrayMaterial(Material src)
    {
        Material dist;
        if (m_GrayMats.TryGetValue(src, out dist) == false)
        {
            // The copy keeps the source material's settings but swaps in m_GrayShader.
            dist = new Material(src);
            dist.shader = m_GrayShader;
            m_GrayMats.Add(src, dist);
        }
        return dist;
    }

    protected void SetGrayImage(bool gray, params Image[] Imgs)
    {
        foreach (Image img in Imgs)
            img.material = gray ? GetGrayMaterial(img.defaultMaterial) : img.defaultMaterial;
    }

    protected void OnDestroy()
    {
        // The copies were made with new Material, so they are destroyed here along with the row.
        foreach (Material mat in m_GrayMats.Values)
            Destroy(mat);
    }

    public void UI_ShowInfo()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // The friend is looked up again by aid, so nothing opens if the entry is no longer in the
        // player data.
        DB_FRIEND_DATA friend = GData.g_PlayerData.GetFriend(FriendAid);
        if (friend != null)
        {
            GeneralWnd<FriendInfoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/FriendInfoWnd");
            GeneralWnd<FriendInfoWnd>.g_Self.SetData(friend);
            GeneralWnd<FriendInfoWnd>.g_Self.ObjShow(true);
        }
    }

    public void UI_Gift()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        StartCoroutine(SendGift());
    }

    private IEnumerator SendGift()
    {
        C2B_SendGift send = new C2B_SendGift();
        send.tar_aid = FriendAid;

        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            // This failure text is formatted with the friend's name; the result code itself is
            // cast to the string id.
            if (r == RESULT.FRIEND_SEND_GIFT_FAIL)
            {
                TipWnd.Create(string.Format(BantimeTool.GetString((uint)r), m_PlayerName.text));
            }
            else
            {
                BantimeTool.SendNote(r);
            }
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        // Only the Failed state closes the loading window and shows a tip.
        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7));
        }
    }
}
