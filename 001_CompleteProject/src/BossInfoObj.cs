/*
 * Fills a boss character's info panel from its character table row: stat rows, description, skill
 * icons and a newly built character model. The player can drag to a neighbouring panel, open the
 * character's web page, view its skills or start a single battle. Xid is the shared state: SetData
 * stores it, and every handler and refresh looks the row up again with it. Owners of the character
 * send a battle request straight away; other players send one only after a Unity Ads rewarded
 * video finishes. Both battle paths pick a random playable single-mode stage, check the request
 * locally, then send it while a loading window is shown.
 */
using Jalbevo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class BossInfoObj : GeneralObj, IDragHandler
{
    /// <summary>
    /// Each stat has a row object, a label text and a value text; the row is hidden when its table
    /// entry is zero.
    /// </summary>
    public GameObject m_Atk;
    public Text m_AtkText;
    public Text m_AtkData;

    public GameObject m_Hp;
    public Text m_HpText;
    public Text m_HpData;

    public GameObject m_Speed;
    public Text m_SpeedText;
    public Text m_SpeedData;

    public GameObject m_Distance;
    public Text m_DistanceText;
    public Text m_DistanceData;

    public GameObject m_Range;
    public Text m_RangeText;
    public Text m_RangeData;

    public Text m_Comment;
    /// <summary>
    /// One image per skill slot; SetData hides the slots beyond the character's skill count.
    /// </summary>
    public Image[] m_Skill;

    public GridLayoutGroup m_Grid;

    public Transform m_ObjTransform;
    /// <summary>
    /// Prefab cloned under m_ObjTransform each time SetData runs.
    /// </summary>
    public CharObj m_PreCharObj;

    /// <summary>
    /// The model instance now on show; SetData destroys it and replaces it on every call.
    /// </summary>
    public GameObject CharObj { get; private set; }
    /// <summary>
    /// Set only by SetData; every other method reads it to look up the character table.
    /// </summary>
    public uint Xid { get; private set; }

    public Button m_SingleBattleBtn;
    public Button m_SingleBattleBtn_Ad;
    public Text m_SingleBattleText;
    public Text m_SingleBattleText_Ad;
    public Text m_UrlText;

    /// <summary>
    /// Relabels first, then reruns SetData with the stored Xid, which also recreates the model.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        RefreshTextSelf();

        SetData(Xid);
    }

    /// <summary>
    /// Labels come from fixed string ids and are always set; stat values are set only when Xid has
    /// a table row.
    /// </summary>
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_AtkText.GetString(60);
        m_HpText.GetString(63);
        m_SpeedText.GetString(61);
        m_DistanceText.GetString(64);
        m_RangeText.GetString(65);
        m_SingleBattleText.GetString(224);
        m_SingleBattleText_Ad.GetString(238);
        m_UrlText.GetString(225);

        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (charXml != null)
        {
            // A nonzero entry is passed to GetString as a string id rather than shown as a number.
            if (charXml.ui_atk == 0)
            {
                m_Atk.SetActive(false);
            }
            else
            {
                m_Atk.SetActive(true);
                m_AtkData.GetString(charXml.ui_atk);
            }
            // Max HP is shown as the plain number, and its row is never hidden.
            m_HpData.text = charXml.max_hp.ToString();

            if (charXml.ui_speed == 0)
            {
                m_Speed.SetActive(false);
            }
            else
            {
                m_Speed.SetActive(true);
                m_SpeedData.GetString(charXml.ui_speed);
            }
            if (charXml.ui_distance == 0)
            {
                m_Distance.SetActive(false);
            }
            else
            {
                m_Distance.SetActive(true);
                m_DistanceData.GetString(charXml.ui_distance);
            }
            if (charXml.ui_range == 0)
            {
                m_Range.SetActive(false);
            }
            else
            {
                m_Range.SetActive(true);
                m_RangeData.GetString(charXml.ui_range);
            }

            m_Comment.GetString(charXml.comment);
        }
    }
    /// <summary>
    /// Xid is stored before the lookup, so it changes even when no row exists; in that case the
    /// icons, buttons and model are left as they were.
    /// </summary>
    public void SetData(uint xid)
    {
        Xid = xid;
        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(xid);
        if (charXml == null)
        {
            return;
        }
        // Example: with 4 slots and 2 skills, slots 0 and 1 are shown and slots 2 and 3 are
        // hidden. A slot whose skill id has no table row stays visible with whatever icon it had
        // before.
        for (int i = 0; i < m_Skill.Length; i++)
        {
            if (charXml.skills.Length > i)
            {
                _SKILL_ skillXml = XmlData<uint, _SKILL_>.GetData(charXml.skills[i]);
                if (skillXml != null)
                {
                    m_Skill[i].GetIcon(skillXml.icon);
                }
                m_Skill[i].gameObject.SetActive(true);
            }
            else
            {
                m_Skill[i].gameObject.SetActive(false);
            }
        }

        // Exactly one of the two buttons is active: owners get the direct battle button,
        // non-owners get the ad-gated one.
        bool haveChar = GData.g_PlayerData.HaveCharacter(Xid);
        m_SingleBattleBtn.gameObject.SetActive(haveChar);
        m_SingleBattleBtn_Ad.gameObject.SetActive(!haveChar);

        // The previous model is removed before a new one is cloned, so only the current one stays
        // under m_ObjTransform.
        Destroy(CharObj);
        CharObj charObj = CreateObj<CharObj>(m_ObjTransform, m_PreCharObj);
        charObj.SetData(charXml, GData.g_PlayerData.HaveCharacter(xid), GData.g_PlayerData.HaveCharacter(xid));
        charObj.ObjShow(true);
        CharObj = charObj.gameObject;
    }

    /// <summary>
    /// A single drag event counts as a swipe when it moves at least 1.5% of the screen width; on a
    /// 1000-pixel-wide screen that is 15 pixels. A leftward move (negative x) passes true to
    /// ChangeInfoObj. Nothing happens unless the character window exists and reports InfoMoveReady.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (CharWnd.g_Self != null && CharWnd.g_Self.InfoMoveReady)
        {
            if (Mathf.Abs(eventData.delta.x / Screen.width) >= 0.015f)
            {
                CharWnd.g_Self.ChangeInfoObj(eventData.delta.x < 0);
            }
        }
    }

    /// <summary>
    /// Shows a tip instead when the row is missing or its url is empty.
    /// </summary>
    public void UI_Url()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (charXml != null && !string.IsNullOrEmpty(charXml.url))
        {
            Application.OpenURL(charXml.url);
        }
        else
        {
            TipWnd.Create(TalvoviaTool.GetString(269));
        }
    }

    /// <summary>
    /// Create must come first, because SetData and ObjShow are reached through g_Self.
    /// </summary>
    public void UI_Skill()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        CharSkillWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharSkillWnd");
        CharSkillWnd.g_Self.SetData(Xid);
        CharSkillWnd.g_Self.ObjShow(true);
    }

    /// <summary>
    /// Records this panel and Xid as the window to return to, then starts the battle on a random
    /// single-mode stage the player can play.
    /// </summary>
    public void UI_SingleBattle()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (charXml == null)
        {
            return;
        }
        ReportWnd.SetLastWnd(ReportWnd.LastWnd.BossInfo, Xid);
        StartCoroutine(UI_SingleBattleCo(charXml, Utility.GetRandomItem(XmlData<uint, _STAGE_>.All, data => data.m_Mode == B2C_CreateBattle.Mode.Single && GData.g_PlayerData.CanPlayStage(data))));
    }
    /// <summary>
    /// The local check runs first, so a rejected request never reaches the network. On success the
    /// loading window is shown, the reply is awaited and the window is removed before any failure
    /// tip appears.
    /// </summary>
    protected IEnumerator UI_SingleBattleCo(_CHARACTER_ charXml, _STAGE_ stagedata)
    {
        C2B_CreateSingleBattle packet = new C2B_CreateSingleBattle();
        packet.stage = stagedata.id;
        packet.character = charXml.id;

        RESULT result = CheckActionTask.Check(GData.g_PlayerData, packet);
        if (result != RESULT.SUCCESS)
        {
            result.SendNote();
            yield break;
        }
        if (LoadingWnd.g_Self == null)
        {
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        LoadingWnd.g_Self.ObjShow(true);

        // Each step of WaitTime is yielded in turn, so the frame keeps running while the reply is
        // awaited.
        NetworkResult netResult = NetworkTask.ConnBypass.Send(packet);
        var e = netResult.WaitTime();
        while (e.MoveNext()) yield return e.Current;
        if (LoadingWnd.g_Self != null)
        {
            LoadingWnd.g_Self.DestroySelf();
        }
        if (netResult.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(TalvoviaTool.GetString(7));
            yield break;
        }
    }

    /// <summary>
    /// A confirmation comes first; the return target and the stage are chosen only if the player
    /// accepts.
    /// </summary>
    public void UI_SingleBattle_Ad()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (charXml == null)
        {
            return;
        }
        YesNoWnd.Create(TalvoviaTool.GetString(239),
            () =>
            {
                ReportWnd.SetLastWnd(ReportWnd.LastWnd.BossInfo, Xid);
                StartCoroutine(UI_SingleBattleCo_Ad(charXml, Utility.GetRandomItem(XmlData<uint, _STAGE_>.All, data => data.m_Mode == B2C_CreateBattle.Mode.Single && GData.g_PlayerData.CanPlayStage(data))));
            });
    }
    /// <summary>
    /// Ad readiness is checked before the local request check. The request is sent only after a
    /// Finished result.
    /// </summary>
    protected IEnumerator UI_SingleBattleCo_Ad(_CHARACTER_ charXml, _STAGE_ stagedata)
    {
        // 광고 시작
        if(Advertisement.IsReady("rewardedVideo") == false)
        {
            TipWnd.Create(TalvoviaTool.GetString(91));
            yield break;
        }

        C2B_CreateSingleBattleAd packet = new C2B_CreateSingleBattleAd();
        packet.stage = stagedata.id;
        packet.character = charXml.id;

        RESULT result = CheckActionTask.Check(GData.g_PlayerData, packet);
        if (result != RESULT.SUCCESS)
        {
            result.SendNote();
            yield break;
        }
        bool adDone = false;
        ShowResult adResult = default(ShowResult);
        // The callback sets adDone, and the loop below yields one frame at a time until it is set;
        // adResult is read only after that.
        var options = new ShowOptions { resultCallback = (showResult) => { adDone = true; adResult = showResult; } };
        Advertisement.Show("rewardedVideo", options);
        while (adDone == false)
            yield return null;

        switch (adResult)
        {
            // 광고 시청을 완료했다면
            case ShowResult.Finished:
                {
                    // On this path the loading window is closed through LoadingWnd.DestroyWnd,
                    // after any failure tip.
                    if (LoadingWnd.g_Self == null)
                    {
                        LoadingWnd.g_Self = LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
                    }
                    LoadingWnd.g_Self.ObjShow(true);

                    NetworkResult netResult = NetworkTask.ConnBypass.Send(packet);
                    var e = netResult.WaitTime();
                    while (e.MoveNext()) yield return e.Current;
                    if (netResult.state == NetworkResult.State.Failed)
                    {
                        TipWnd.Create(TalvoviaTool.GetString(7));
                    }

                    LoadingWnd.DestroyWnd();
                }
                break;
            // 광고를 시작했는데 도중에 취소함
            case ShowResult.Skipped:
                // Skipped and Failed each show their own tip and send nothing.
                TipWnd.Create(TalvoviaTool.GetString(92));
                break;
                // 광고 실패
            case ShowResult.Failed:
                TipWnd.Create(TalvoviaTool.GetString(93));
                break;
        }
    }
}
