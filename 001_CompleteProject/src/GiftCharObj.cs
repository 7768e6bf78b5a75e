/*
 * Shows a character gift icon: the character's head on a boss or normal background. Unknown ids
 * leave both images unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using Jalbevo;
using System;

public class GiftCharObj : GeneralObj
{
    public Image m_Head;
    public Image m_HeadBg;
    public Sprite m_CharBg;
    public Sprite m_BossBg;

    public void SetData(UInt32 xid)
    {
        var charData = XmlData<UInt32, _CHARACTER_>.GetData(xid);
        if (charData != null)
        {
            BantimeTool.GetHead(m_Head, xid);
            m_HeadBg.sprite = charData.isBoss ? m_BossBg : m_CharBg;
        }
    }
}
