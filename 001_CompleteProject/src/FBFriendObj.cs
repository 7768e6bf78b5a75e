/*
 * Shows one Facebook friend as a row with game name, Facebook name, flag, class and profile
 * picture, plus a button that opens the friend's details. Pictures are cached per Facebook uid in
 * the player data. Once a picture is cached, later rows for that uid reuse it without another
 * Graph API request.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;

public class FBFriendObj : GeneralObj
{
    public Text m_PlayerName;
    public Text m_FBName;
    public Image m_Flag;
    public Image m_Class;
    public Image m_Head;

    long m_Aid;

    protected override void Ini()
    {
        base.Ini();
    }

    public void SetData(long aid)
    {
        // The aid is stored before the lookup, so the info button still works when no friend
        // record exists; in that case the labels are left unchanged.
        m_Aid = aid;
        var data = GData.g_PlayerData.GetFriendInfo(aid);
        if (data == null)
            return;

        m_PlayerName.text = data.name;
        m_FBName.text = data.fb_name;
        TalvoviaTool.GetCountry(m_Flag, data.country);
        TalvoviaTool.GetClass(m_Class, data.ClassData.index);
        var sprite = GData.g_PlayerData.GetFacebookSrpite(data.fb_uid);
        if (sprite != null)
        {
            m_Head.sprite = sprite;
        }
        else
        {
            // The head stays hidden until a picture arrives, and stays hidden if the reply has no
            // texture.
            m_Head.enabled = false;
            global::Facebook.Unity.FB.API(string.Format("/{0}/picture?type=large", data.fb_uid), global::Facebook.Unity.HttpMethod.GET, r =>
            {
                if (r.Texture != null)
                {
                    // The sprite covers the whole texture with its pivot at the lower left, and it
                    // is cached under the uid for later rows.
                    m_Head.sprite = Sprite.Create(r.Texture, new Rect(0, 0, r.Texture.width, r.Texture.height), Vector2.zero);
                    m_Head.enabled = true;
                    GData.g_PlayerData.SetFacebookSrpite(data.fb_uid, m_Head.sprite);
                }
            });
        }
    }

    public void UI_ShowInfo()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        GeneralWnd<FriendInfoWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/FriendWnd/FriendInfoWnd");
        GeneralWnd<FriendInfoWnd>.g_Self.SetFBData(m_Aid);
        GeneralWnd<FriendInfoWnd>.g_Self.ObjShow(true);
    }
}
