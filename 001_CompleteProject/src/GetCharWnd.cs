/*
 * Shows obtained characters one at a time from a queue. SetData displays the first id and stores
 * the rest in m_WaitXids. Each UI_Close replaces the shown GetCharObj with the next queued id.
 * Once the queue is empty, it runs the end callback, destroys the window and returns to the main
 * BGM. Example: ids 5, 7, 9 show 5, then 7, then 9, and the fourth close ends the window.
 */
using UnityEngine;
using Jalbevo;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
public class GetCharWnd : GeneralWnd<GetCharWnd>
{
    public Transform m_ObjTransform;
    public GetCharObj m_PreGetCharObj;

    GetCharObj m_CharObj;
    Action m_EndAction;
    List<uint> m_WaitXids = new List<uint>();

    protected override void Ini()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/get_character");
        AudioManager.g_Self.PlayBGM("ResDATA/BGM/loop");
        base.Ini();
    }

    public void SetData(DB_CHARACTER_DATA[] charDatas, Action action = null)
    {
        // The callback is stored before the empty check, so an empty list still runs it through
        // UI_Close.
        m_EndAction = action;
        if (charDatas.Length <= 0)
        {
            UI_Close();
            return;
        }

        SetData(charDatas.Select(data => data.xid).ToArray(), action);
    }

    public void SetData(uint[] xids, Action action = null)
    {
        m_EndAction = action;
        if (xids.Length <= 0)
        {
            UI_Close();
            return;
        }

        var xid = GetLastXid(xids);
        var charObj = CreateObj<GetCharObj>(m_ObjTransform, m_PreGetCharObj);
        charObj.SetData(xid);
        charObj.ObjShow();
        m_CharObj = charObj;
    }

    /// <summary>
    /// Despite its name, this returns the first id and refills m_WaitXids with the others; an empty
    /// array returns 0 and leaves the queue empty.
    /// </summary>
    uint GetLastXid(params uint[] xids)
    {
        m_WaitXids.Clear();
        uint xid = 0;
        for (int i = 0; i < xids.Length; i++)
        {
            if (i == 0)
                xid = xids[i];
            else
                m_WaitXids.Add(xids[i]);
        }

        return xid;
    }

    public void UI_Close()
    {
        if (m_WaitXids.Count > 0)
        {
            if (m_CharObj != null)
                Destroy(m_CharObj.gameObject);

            var charObj = CreateObj<GetCharObj>(m_ObjTransform, m_PreGetCharObj);
            // ToArray takes a snapshot because GetLastXid clears m_WaitXids before it reads its
            // argument.
            charObj.SetData(GetLastXid(m_WaitXids.ToArray()));
            charObj.ObjShow();
            m_CharObj = charObj;
        }
        else
        {
            if (m_EndAction != null)
                m_EndAction();
            DestroyWnd();

            AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
        }
    }

    protected override void IniTransform()
    {
        base.IniTransform();
        transform.position = new Vector3(0, 0, -1600);
    }
}
