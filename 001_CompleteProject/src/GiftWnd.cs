/*
 * Lists the player's unexpired gifts, highest uid first, one GiftObj per row, and offers a
 * claim-all request. Refresh destroys existing rows and rebuilds them across frames, and Start
 * calls it once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Jalbevo;
using UnityEngine.UI;
using System.Linq;
using TMPro;

public class GiftWnd : GeneralWnd<GiftWnd>
{
    public Text m_Title;
    public Text m_AllGetText;
    public VerticalLayoutGroup m_VerLayout;

    public GiftObj m_PreGiftObj;

    /// <summary>
    /// Rows are keyed by gift uid; Dictionary.Add throws if two listed gifts share a uid.
    /// </summary>
    Dictionary<long, GiftObj> m_GiftObjs = new Dictionary<long, GiftObj>();

    Coroutine m_CreateCo;

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        BantimeTool.GetString(m_Title, 89);
        BantimeTool.GetString(m_AllGetText, 150);
    }

    public override void Refresh()
    {
        base.Refresh();
        foreach (var obj in m_GiftObjs.Values)
            Destroy(obj.gameObject);
        m_GiftObjs.Clear();

        // Stopping the previous build keeps an old run from adding rows after the clear.
        if (m_CreateCo != null)
            StopCoroutine(m_CreateCo);
        m_CreateCo = StartCoroutine(CreateObjCo());
    }

    protected override void Start()
    {
        base.Start();
        Refresh();
    }

    IEnumerator CreateObjCo()
    {
        foreach (var data in GData.g_PlayerData.GetGiftDatas().OrderByDescending(d => d.uid))
        {
            // Only gifts whose time is still after the player's current time get a row.
            if (data.time > GData.g_PlayerData.GetTime())
            {
                var obj = CreateObj<GiftObj>(m_VerLayout.transform, m_PreGiftObj);
                obj.SetData(data);
                obj.ObjShow();
                m_GiftObjs.Add((long)data.uid, obj);
                // Creating one row per frame spreads the creation cost.
                yield return null;
            }
        }
    }

    /// <summary>
    /// Follows the single-gift claim pattern: it shows loading and polls each frame. On Failed, it
    /// shows string 7 and removes the loading window.
    /// </summary>
    IEnumerator SendAllGet()
    {
        var send = new C2B_AllGetGift();

        var result = NetworkTask.ConnBypass.Send(send);
        if (LoadingWnd.g_Self == null)
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        LoadingWnd.g_Self.ObjShow();
        while (result.state == NetworkResult.State.Processing)
            yield return null;

        if (result.state == NetworkResult.State.Failed)
        {
            TipWnd.Create(BantimeTool.GetString(7), null);
            LoadingWnd.DestroyWnd();
        }
    }

    public void UI_CloseBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }

    public void UI_AllGetBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        StartCoroutine(SendAllGet());
    }
}
