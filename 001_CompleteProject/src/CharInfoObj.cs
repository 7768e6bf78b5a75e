/*
 * Fills a character detail panel from the character and skill tables: stat rows, description,
 * skill icons, fire/leaf/water costs, a spawned model and the battle buttons. Refresh reapplies
 * the labels and stat rows for the stored Xid before SetData reloads the rest, so RefreshTextSelf
 * works on the id from the previous SetData. A large enough horizontal drag asks CharWnd to switch
 * to a neighbouring panel. Both battle buttons pick a random playable single-mode stage, record
 * this panel as the window to return to, and run a coroutine that checks the request locally,
 * shows a loading window and polls the network result every frame; the ad button first needs
 * confirmation and a fully watched rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Jalbevo;
using System.Collections;
using System.Collections.Generic;

public class CharInfoObj : GeneralObj, IDragHandler
{
    /// <summary>
    /// The spawned model's GameObject, destroyed and replaced on each SetData call.
    /// </summary>
    public GameObject CharObj { get; private set; }

    public GameObject m_Atk;
    public Text m_AtkText;
    public Text m_AtkData;
    public GameObject m_AtkRange;
    public Text m_AtkRangeText;
    public Text m_AtkRangeData;
    public GameObject m_Speed;
    public Text m_SpeedText;
    public Text m_SpeedData;
    public GameObject m_DamageRange;
    public Text m_DamageRangeText;
    public Text m_DamageRangeData;
    public Text m_Comment;
    public Image m_FireIcon;
    public Text m_FireText;
    public Text m_FireNum;
    public Image m_LeafIcon;
    public Text m_LeafText;
    public Text m_LeafNum;
    public Image m_WaterIcon;
    public Text m_WaterText;
    public Text m_WaterNum;
    public Image[] m_Skill;
    public GridLayoutGroup m_Grid;
    public Transform m_ObjTransform;
    /// <summary>
    /// Key into the character table; only SetData changes it.
    /// </summary>
    public uint Xid { get; private set; }

    /// <summary>
    /// Prefab cloned under m_ObjTransform to show the character model.
    /// </summary>
    public CharObj m_PreCharObj;

    public Button m_SingleBattleBtn;
    public Button m_SingleBattleBtn_Ad;
    public Text m_SingleBattleText;
    public Text m_SingleBattleText_Ad;
    public Text m_UrlText;

    public override void Refresh()
    {
        base.Refresh();
        RefreshTextSelf();
        SetData(Xid);
    }

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_AtkText.GetString(60);
        m_AtkRangeText.GetString(64);
        m_SpeedText.GetString(61);
        m_DamageRangeText.GetString(65);

        m_FireText.GetString(67);
        m_LeafText.GetString(62);
        m_WaterText.GetString(206);

        m_SingleBattleText.GetString(224u);
        m_SingleBattleText_Ad.GetString(238u);
        m_UrlText.GetString(225u);

        _CHARACTER_ _char = XmlData<uint, _CHARACTER_>.GetData(Xid);
        // With no record for Xid the stat rows and description keep whatever they showed before.
        if(null != _char)
        {
            // A value of 0 hides the whole row, and any other value is passed to GetString for the
            // data text; range, speed and damage range follow the same rule.
            if(0 == _char.ui_atk)
            {
                m_Atk.SetActive(false);
            }
            else
            {
                m_Atk.SetActive(true);
                m_AtkData.GetString(_char.ui_atk);
            }

            if (0 == _char.ui_distance)
            {
                m_AtkRange.SetActive(false);
            }
            else
            {
                m_AtkRange.SetActive(true);
                m_AtkRangeData.GetString(_char.ui_distance);
            }

            if (0 == _char.ui_speed)
            {
                m_Speed.SetActive(false);
            }
            else
            {
                m_Speed.SetActive(true);
                m_SpeedData.GetString(_char.ui_speed);
            }

            if (0 == _char.ui_range)
            {
                m_DamageRange.SetActive(false);
            }
            else
            {
                m_DamageRange.SetActive(true);
                m_DamageRangeData.GetString(_char.ui_range);
            }

            m_Comment.GetString(_char.comment);
        }
    }

    public void SetData(uint xid)
    {
        Xid = xid;
        _CHARACTER_ _character = XmlData<uint, _CHARACTER_>.GetData(xid);
        if (null == _character)
            return;

        // Slots past the character's skill count are hidden, e.g. 4 slots and 2 skills show slots
        // 0 and 1 and hide 2 and 3; a slot within the count is shown even when its skill record is
        // missing, keeping its earlier icon.
        for (int iSkill = 0; iSkill < m_Skill.Length; ++iSkill)
        {
            if (_character.skills.Length > iSkill)
            {
                _SKILL_ _skill = XmlData<uint, _SKILL_>.GetData(_character.skills[iSkill]);
                if (null != _skill)
                {
                    m_Skill[iSkill].GetIcon(_skill.icon);
                }
                m_Skill[iSkill].gameObject.SetActive(true);
            }
            else
            {
                m_Skill[iSkill].gameObject.SetActive(false);
            }
        }

        // The fire cost icon comes from the character's skill record; with no record the icon is
        // hidden, while the count is still written.
        _SKILL_ _skillFire = XmlData<uint, _SKILL_>.GetData(_character.skill);
        if (null != _skillFire)
        {
            m_FireIcon.GetIcon(_skillFire.item_icon);
            m_FireIcon.gameObject.SetActive(true);
        }
        else
        {
            m_FireIcon.gameObject.SetActive(false);
        }
        m_FireNum.text = _character.fire_count.ToString();

        // Leaf and water use fixed icon names, unlike fire, whose icon depends on a skill record.
        m_LeafIcon.GetIcon("_item_004");
        m_LeafNum.text = _character.leaf_count.ToString();

        m_WaterIcon.GetIcon("_item_005");
        m_WaterNum.text = _character.water_count.ToString();


        // An owned character gets the plain battle button; otherwise only the ad button is shown.
        bool bHave = GData.g_PlayerData.HaveCharacter(Xid);
        m_SingleBattleBtn.gameObject.SetActive(bHave);
        m_SingleBattleBtn_Ad.gameObject.SetActive(!bHave);

        // The old model is removed before the new one is created, so only one model sits under
        // m_ObjTransform.
        Destroy(this.CharObj);
        CharObj _charObj = CreateObj<CharObj>(m_ObjTransform, m_PreCharObj);
        // The ownership flag is looked up and passed for both arguments.
        _charObj.SetData(_character, GData.g_PlayerData.HaveCharacter(xid), GData.g_PlayerData.HaveCharacter(xid));
        _charObj.ObjShow(true);
        this.CharObj = _charObj.gameObject;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drags are ignored unless the character window exists and reports InfoMoveReady.
        if (null != GeneralWnd<CharWnd>.g_Self && GeneralWnd<CharWnd>.g_Self.InfoMoveReady)
        {
            // The drag delta is measured as a share of screen width, e.g. -20 px on a 1000 px
            // screen gives 0.02, which passes the 0.015 threshold and calls ChangeInfoObj(true),
            // since the delta is negative.
            if (Mathf.Abs(eventData.delta.x / Screen.width ) >= 0.015f)
            {
                GeneralWnd<CharWnd>.g_Self.ChangeInfoObj(eventData.delta.x < 0);
            }
        }
    }

    public void UI_Url()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        _CHARACTER_ _character = XmlData<uint, _CHARACTER_>.GetData(Xid);
        // A missing record or an empty url shows a tip instead of opening a link.
        if (null != _character && false == string.IsNullOrEmpty(_character.url))
        {
            Application.OpenURL(_character.url);
        }
        else
        {
            TipWnd.Create(BantimeTool.GetString(269u), null);
        }
    }

    public void UI_Skill()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        // The skill window is created under the main canvas, then reached through g_Self to load
        // this character and show it.
        GeneralWnd<CharSkillWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/CharSkillWnd");
        GeneralWnd<CharSkillWnd>.g_Self.SetData(Xid);
        GeneralWnd<CharSkillWnd>.g_Self.ObjShow(true);
    }

    public void UI_SingleBattle()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (null == charXml)
            return;


        // Only stages in single mode that the player can currently play are candidates for the
        // random pick.
        _STAGE_ stagedata = XmlData<uint, _STAGE_>.All.GetRandomItem(data => (B2C_CreateBattle.Mode.Single == data.m_Mode && GData.g_PlayerData.CanPlayStage(data)));

        // Records this panel, with its character, as the window to return to.
        ReportWnd.SetLastWnd(ReportWnd.LastWnd.CharInfo, Xid);
        StartCoroutine(UI_SingleBattleCo(charXml, stagedata));
    }

    protected IEnumerator UI_SingleBattleCo(_CHARACTER_ charXml, _STAGE_ stagedata)
    {
        C2B_CreateSingleBattle protocol = new C2B_CreateSingleBattle();
        protocol.stage = stagedata.id;
        protocol.character = charXml.id;

        // A result other than NONE shows a note for that result, and the request is not sent.
        RESULT result = CheckActionTask.Check(GData.g_PlayerData, protocol);
        if (RESULT.NONE != result)
        {
            BantimeTool.SendNote(result);
        }
        else
        {
            //강제로 로딩창 만들기
            if (null == GeneralWnd<LoadingWnd>.g_Self)
            {
                GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
            }
            GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

            NetworkResult networkResult = NetworkTask.ConnBypass.Send(protocol);

            // Yields one frame at a time until the send leaves the Processing state.
            while (NetworkResult.State.Processing == networkResult.state)
                yield return null;

            // The loading window goes away on both success and failure; only failure shows tip 7
            // here.
            if (null != GeneralWnd<LoadingWnd>.g_Self)
            {
                GeneralWnd<LoadingWnd>.g_Self.DestroySelf();
            }

            if (NetworkResult.State.Failed == networkResult.state)
            {
                TipWnd.Create(BantimeTool.GetString(7u), null);
            }
        }
    }

    public void UI_SingleBattle_Ad()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        _CHARACTER_ charXml = XmlData<uint, _CHARACTER_>.GetData(Xid);
        if (null == charXml)
            return;


        // The stage is picked and the coroutine started only when the player accepts the
        // confirmation.
        YesNoWnd.Create(BantimeTool.GetString(239u), () =>
        {
            _STAGE_ stagedata = XmlData<uint, _STAGE_>.All.GetRandomItem(data => (B2C_CreateBattle.Mode.Single == data.m_Mode && GData.g_PlayerData.CanPlayStage(data)));
            ReportWnd.SetLastWnd(ReportWnd.LastWnd.CharInfo, Xid);
            StartCoroutine(UI_SingleBattleCo_Ad(charXml, stagedata));
        }, null);
    }

    protected IEnumerator UI_SingleBattleCo_Ad(_CHARACTER_ charXml, _STAGE_ stagedata)
    {
        // When no rewarded video is ready, a tip is shown and nothing else happens.
        if (false == UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            TipWnd.Create(BantimeTool.GetString(91u), null);
        }
        else
        {
            C2B_CreateSingleBattleAd protocol = new C2B_CreateSingleBattleAd();
            protocol.stage = stagedata.id;
            protocol.character = charXml.id;

            RESULT result = CheckActionTask.Check(GData.g_PlayerData, protocol);
            if (RESULT.NONE != result)
            {
                BantimeTool.SendNote(result);
            }
            else
            {
                // The callback sets both locals; res starts as Failed, so the result is treated as
                // failed until the callback reports otherwise.
                bool bComplete = false;
                UnityEngine.Advertisements.ShowResult res = UnityEngine.Advertisements.ShowResult.Failed;

                UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions()
                {
                    resultCallback = r => { bComplete = true; res = r; }
                };
                UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);

                // Waits frame by frame until the ad reports an outcome.
                while (false == bComplete)
                    yield return null;

                // Failed and Skipped each show their own tip; only Finished goes on to send the
                // battle request.
                if (UnityEngine.Advertisements.ShowResult.Failed == res)
                {
                    TipWnd.Create(BantimeTool.GetString(93u), null);
                }
                else if (UnityEngine.Advertisements.ShowResult.Skipped == res)
                {
                    TipWnd.Create(BantimeTool.GetString(92u), null);
                }
                else if (UnityEngine.Advertisements.ShowResult.Finished == res)
                {
                    //강제로 로딩창 만들기
                    if (null == GeneralWnd<LoadingWnd>.g_Self)
                    {
                        // Here the created window is assigned to g_Self directly before it is
                        // shown.
                        GeneralWnd<LoadingWnd>.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
                    }
                    GeneralWnd<LoadingWnd>.g_Self.ObjShow(true);

                    NetworkResult networkResult = NetworkTask.ConnBypass.Send(protocol);

                    while (NetworkResult.State.Processing == networkResult.state)
                        yield return null;

                    if (NetworkResult.State.Failed == networkResult.state)
                    {
                        TipWnd.Create(BantimeTool.GetString(7u), null);
                    }

                    // The loading window is closed after the result is known, whether or not the
                    // send failed.
                    GeneralWnd<LoadingWnd>.DestroyWnd();
                }
            }
        }
    }
}
