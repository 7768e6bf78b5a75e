/*
 * Language picker built from string rows 400 to 442 as Range returns them. Choosing one sets the
 * game language and closes the window. If no player data exists yet, it then opens the login
 * window.
 */
using UnityEngine;
using Jalbevo;
using UnityEngine.UI;
using System;
using TMPro;

public class LanguageWnd : GeneralWnd<LanguageWnd>
{
    public UIGrid m_Grid;
    public Button m_PreLanguageBtn;

    protected override void Ini()
    {
        base.Ini();

        foreach (var data in XmlData<UInt32, _STRINGDATA_>.Range(400, 442))
        {
            var btn = Instantiate(m_PreLanguageBtn);
            btn.GetComponentInChildren<Text>().text = data.pStringCht;
            btn.gameObject.SetActive(true);
            btn.transform.parent = m_Grid.transform;

            // Row id minus 400 gives the SystemLanguage value, so row 410 maps to 10. Because lan
            // is declared inside the loop, each listener keeps its own value.
            var lan = (SystemLanguage)((int)data.id - 400);
            btn.onClick.AddListener(() =>
            {
                UI_LanguageBtn(lan);
            });
        }

        BantimeTool.SetSizeDelta(m_Grid);
    }

    void UI_LanguageBtn(SystemLanguage language)
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        GameMainObj.g_Self.SetLanguage(language);
        DestroyWnd();

        if (GData.g_PlayerData == null)
        {
            LoginWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoginWnd/LoginWnd");
            LoginWnd.g_Self.ObjShow();
        }
    }

    public void UI_CloseBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
}
