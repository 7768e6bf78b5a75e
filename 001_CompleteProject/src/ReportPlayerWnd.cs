/*
 * Fills a player profile card with name, country flag, character model and name, score class,
 * weekly and best rankings, and an optional last-login time. It also lets the viewer invite that
 * player after a yes/no confirmation. The invite runs through UI_Invite and then InviteCo, which
 * checks the request locally, shows a loading window, and sends it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReportPlayerWnd : GeneralWnd<ReportPlayerWnd> {
    public Image m_Flag;
    public Text m_PlayerName;
    public Text m_CharName;
    public Text m_InviteBtnText;
    public Image m_Class;
    public Text m_Score;
    public Text m_LastWeekRaking;
    public Text m_ThisWeekRaking;
    public Text m_BestRaking;
    public Text m_LastLogin;

    public Text m_Score_Num;
    public Text m_LastWeekRaking_Num;
    public Text m_ThisWeekRaking_Num;
    public Text m_BestRaking_Num;
    public Text m_LastLoginTime;

    public Transform m_CharTransform;

    public override void RefreshTextSelf() {
        base.RefreshTextSelf();
        m_InviteBtnText.GetString(14);
        m_Score.GetString(22);
        m_LastWeekRaking.GetString(23);
        m_ThisWeekRaking.GetString(24);
        m_BestRaking.GetString(25);
        m_LastLogin.GetString(26);
    }

    /// <summary>
    /// Passing DateTime.MinValue marks the login time as unknown, which hides the last-login row.
    /// </summary>
    public void SetData(
        string name, uint country, uint charXid, int score, int lastWeekRanking, int thisWeekRanking, int bestRanking) {
        SetData(name, country, charXid, score, lastWeekRanking, thisWeekRanking, bestRanking, DateTime.MinValue);
    }

    public void SetData(
        string name, uint country, uint charXid, int score, int lastWeekRanking, int thisWeekRanking, int bestRanking, DateTime loginTime) {
        m_PlayerName.text = name;
        m_Flag.GetCountry(country);

        // MinValue is the no-login marker; both the label and the value are hidden.
        if (loginTime == DateTime.MinValue) {
            m_LastLogin.gameObject.SetActive(false);
            m_LastLoginTime.gameObject.SetActive(false);
        }
        else {
            m_LastLoginTime.GetLastLogin(loginTime);
        }

        // An unknown charXid leaves the character name and model untouched.
        var character = Jalbevo.XmlData<uint, Jalbevo._CHARACTER_>.GetData(charXid);
        if (character != null) {
            m_CharName.text = character.name[GameMainObj.GetLanguage];
            // A model is created under m_CharTransform on every call, placed at its origin and
            // scaled by the character's ui_scale.
            var model = Instantiate(GameMainObj.Load<GameObject>(character.model), m_CharTransform);
            model.transform.localPosition = Vector3.zero;
            model.transform.localScale = Vector3.one * character.ui_scale;
            model.transform.localRotation = new Quaternion(0f, 180f, 0f, 0);
            model.SetLayerRecursively(m_CharTransform.gameObject.layer);
        }
        m_Score_Num.text = score.ToString();
        // FindCurrent can return null, for example for a score below the first class, and that
        // maps to class index 0.
        var crntClass = Jalbevo._ACHIEVE_.FindCurrent(Jalbevo._ACHIEVE_.Type.Score, score);
        m_Class.GetClass(crntClass == null ? 0 : crntClass.index);
        // A zero means no ranking and is shown as --.
        m_LastWeekRaking_Num.text = lastWeekRanking == 0 ? "--" : lastWeekRanking.ToString();
        m_ThisWeekRaking_Num.text = thisWeekRanking == 0 ? "--" : thisWeekRanking.ToString();
        m_BestRaking_Num.text = bestRanking == 0 ? "--" : bestRanking.ToString();
    }

    public void UI_Invite() {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The name is read from the displayed text, so SetData must have run first.
        var name = m_PlayerName.text;
        // The invite starts only when Yes is chosen; No does nothing.
        YesNoWnd.Create(string.Format(TalvoviaTool.GetString(195), name), () => {
            StartCoroutine(InviteCo());
        }, null);
    }

    private IEnumerator InviteCo() {
        var send = new Jalbevo.C2B_Invite();
        send.name = m_PlayerName.text;
        // The local check runs before any loading window is shown; a failure reports its result
        // and ends the invite.
        var r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != Jalbevo.RESULT.SUCCESS) {
            r.SendNote();
            yield break;
        }

        // Creates the shared loading window if none exists, then shows it while the request is in
        // flight.
        if (LoadingWnd.g_Self == null) {
            LoadingWnd.g_Self = LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        LoadingWnd.g_Self.ObjShow(true);
        var result = NetworkTask.ConnBypass.Send(send);
        // Polls the result once per frame until it leaves Processing.
        while (result.state == Jalbevo.NetworkResult.State.Processing) {
            yield return null;
        }
        // Only the Failed state closes the loading window and shows a tip here.
        if (result.state == Jalbevo.NetworkResult.State.Failed) {
            LoadingWnd.DestroyWnd();
            TipWnd.Create(TalvoviaTool.GetString(7), null);
        }
    }

    public void UI_Close() {
        // Plays the cancel sound, then destroys this window.
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
}
