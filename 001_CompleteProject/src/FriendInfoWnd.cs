/*
 * A detail window for one player, whose entry points each resolve a different record (account id,
 * name, friend entry or invite) to a DB_FRIEND_INFO_DATA before handing it to the private SetData
 * that fills the labels and spawns the character model. Only the friend-entry overload sets
 * FriendUid and shows the remove button. UI_Remove asks for confirmation and then runs
 * RemoveFriendCo. That coroutine checks the request locally, shows the loading window, sends the
 * request and polls it frame by frame until the network result settles.
 */
using Jalbevo;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoWnd : GeneralWnd<FriendInfoWnd>
{
    public Image m_Flag;
    public Image m_Class;

    public Text m_PlayerName;
    public Text m_CharName;
    public Text m_RemoveBtnText;

    public Text m_Score;
    public Text m_LastWeekRaking;
    public Text m_ThisWeekRaking;
    public Text m_BestRaking;
    public Text m_LastLogin;

    public Text m_Score_Num;
    public Text m_LastWeekRaking_Num;
    public Text m_ThisWeekRaking_Num;
    public Text m_MaxRaking_Num;
    public Text m_LastLoginTime;
    
    public Transform m_CharTransform;
    public GameObject m_RemoveBtn;

    /// <summary>
    /// Row id of the friend entry, set only by SetData(DB_FRIEND_DATA); RemoveFriendCo sends it as
    /// the uid to remove.
    /// </summary>
    private long FriendUid { get; set; }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_RemoveBtnText.GetString(21);
        m_Score.GetString(22);
        m_LastWeekRaking.GetString(23);
        m_ThisWeekRaking.GetString(24);
        m_BestRaking.GetString(25);
        m_LastLogin.GetString(26);
    }

    public void SetFBData(long aid)
    {
        // Hidden because no friend entry, and so no FriendUid, is known on this path.
        m_RemoveBtn.SetActive(false);
        DB_FRIEND_INFO_DATA data = GData.g_PlayerData.GetFriendInfo(aid);
        if (data != null)
        {
            SetData(data);
        }
    }

    public void SetData(string name)
    {
        m_RemoveBtn.SetActive(false);
        // Linear scan that stops at the first record whose name matches exactly; with no match the
        // window is left unfilled.
        foreach (DB_FRIEND_INFO_DATA data in GData.g_PlayerData.GetFriendInfoDatas())
        {
            if (data.name == name)
            {
                SetData(data);
                break;
            }
        }
    }

    public void SetData(DB_FRIEND_DATA data)
    {
        FriendUid = data.uid;
        m_RemoveBtn.SetActive(true);
        DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(data.tar_aid);
        if (info != null)
        {
            SetData(info);
        }
    }

    public void SetData(DB_FRIEND_INVITE_DATA data)
    {
        m_RemoveBtn.SetActive(false);

        // Picks whichever side of the invite is not the local account: with own aid 5, send_aid 5
        // and get_aid 9 it yields 9. If both sides equal the local aid it falls back to 0.
        var aid = data.send_aid != GData.g_PlayerData.GetAccountData.aid ? data.send_aid :
                             (data.get_aid != GData.g_PlayerData.GetAccountData.aid ? data.get_aid : 0);
        DB_FRIEND_INFO_DATA info = GData.g_PlayerData.GetFriendInfo(aid);
        if (info != null)
        {
            SetData(info);
        }
    }

    private void SetData(DB_FRIEND_INFO_DATA data)
    {
        m_PlayerName.text = data.name;
        m_Flag.GetCountry(data.country);
        m_Class.GetClass(data.ClassData.index);

        m_Score_Num.text = data.score.ToString();
        // A rank of 0 is shown as "--" rather than as a number; the same rule applies to the next
        // two ranks.
        m_LastWeekRaking_Num.text = data.last_rank == 0 ? "--" : data.last_rank.ToString();
        m_ThisWeekRaking_Num.text = data.this_rank == 0 ? "--" : data.this_rank.ToString();
        m_MaxRaking_Num.text = data.max_rank == 0 ? "--" : data.max_rank.ToString();
        m_LastLoginTime.GetLastLogin(data.login_time);

        // The model is loaded by the character's model path and parented under m_CharTransform,
        // then reset to local zero with the table's ui_scale.
        _CHARACTER_ charData = XmlData<uint, _CHARACTER_>.GetData(data.play_character);
        if (charData != null)
        {
            m_CharName.text = charData.name[GameMainObj.GetLanguage];
            GameObject obj = Instantiate(Resources.Load<GameObject>(charData.model), m_CharTransform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * charData.ui_scale;
            // The four values are quaternion components, not Euler angles.
            obj.transform.localRotation = new Quaternion(0, 180, 0, 0);
            // Puts the whole spawned hierarchy on the parent's layer, not only its root.
            obj.SetLayerRecursively(m_CharTransform.gameObject.layer);
        }
    }

    public void UI_Close()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
    public void UI_Remove()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        YesNoWnd.Create(string.Format(BantimeTool.GetString(193), m_PlayerName.text), () =>
            {
                StartCoroutine(RemoveFriendCo());
            });
    }

    private IEnumerator RemoveFriendCo()
    {
        C2B_RemoveFriend send = new C2B_RemoveFriend();
        send.uid = FriendUid;

        // A failed local check shows a note and ends before any loading window is shown or request
        // sent.
        RESULT r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            BantimeTool.SendNote(r);
            yield break;
        }

        if (GeneralWnd<LoadingWnd>.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        // Polls once per frame until the request leaves Processing.
        while (result.state == NetworkResult.State.Processing)
            yield return null;
        
        // Only the Failed state closes the loading window here; on success this coroutine leaves
        // it open.
        if (result.state == NetworkResult.State.Failed)
        {
            GeneralWnd<LoadingWnd>.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(7));
        }
    }
}
