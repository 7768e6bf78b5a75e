/*
 * One friend entry in the invite list, showing flag, class icon, name, and either a Facebook
 * picture or a character head. The send button appears only when the friend's bypass value is
 * non-zero. Pressing it sends a party invite for the stored account id behind a loading window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Jalbevo;
using Facebook.Unity;

public class InviteObj : GeneralObj
{
    protected long m_Aid;

    public Image m_Head;
    public Image m_FBHead;
    public Image m_Flag;
    public Image m_Class;

    public Text m_PlayerName;
    public Text m_FBName;

    public Button m_SendBtn;
    public Text m_Offline;

    public void SetData(DB_FRIEND_DATA data, bool FBFriend)
    {
        // Looks up friend info by target account id; the fields below are read from it without a
        // null check.
        var friend = GData.g_PlayerData.GetFriendInfo(data.tar_aid);

        m_Aid = (long)data.tar_aid;

        BantimeTool.GetCountry(m_Flag, friend.country);
        BantimeTool.GetClass(m_Class, friend.ClassData.index);
        // Native size, then half scale, so the class icon shows at 50% of its sprite size.
        m_Class.SetNativeSize();
        m_Class.transform.localScale = Vector3.one * 0.5f;

        m_PlayerName.text = friend.name;

        m_Head.gameObject.SetActive(!FBFriend);
        m_FBHead.gameObject.SetActive(FBFriend);
        if (FBFriend)
        {
            m_FBName.text = friend.fb_name;
            // A cached sprite avoids requesting the same picture again.
            var fbHead = GData.g_PlayerData.GetFacebookSrpite(friend.fb_uid);
            if (fbHead != null)
                m_FBHead.sprite = fbHead;
            else
                FB.API(string.Format("/{0}/picture?type=large", friend.fb_uid), Facebook.Unity.HttpMethod.GET,
                    delegate (IGraphResult r)
                    {
                        if (r.Texture != null)
                        {
                            m_FBHead.sprite = Sprite.Create(r.Texture, new Rect(0, 0, r.Texture.width, r.Texture.height), Vector2.zero);
                            GData.g_PlayerData.SetFacebookSrpite(friend.fb_uid, m_FBHead.sprite);
                        }
                    });
        }
        else
            BantimeTool.GetHead(m_Head, friend.play_character);

        // A bypass of 0 shows the offline label in place of the button.
        m_SendBtn.gameObject.SetActive(friend.bypass != 0);
        m_Offline.gameObject.SetActive(friend.bypass == 0);
    }

    public override void RefreshTextSelf()
    {
        BantimeTool.GetString(m_Offline, 30);
    }

    public void UI_Invite()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        StartCoroutine(UI_InviteCo());
    }

    protected IEnumerator UI_InviteCo()
    {
        var send = new C2B_PartyInvite();
        send.aid = m_Aid;

        // The loading window is shown before sending, reusing one if it exists. It is removed once
        // the result leaves Processing, whatever the outcome.
        if (LoadingWnd.g_Self == null)
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        LoadingWnd.g_Self.ObjShow();
        var result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        if (LoadingWnd.g_Self != null)
            LoadingWnd.g_Self.DestroySelf();

        if (result.state == NetworkResult.State.Failed)
            TipWnd.Create(BantimeTool.GetString(7), null);
    }
}
