using UnityEngine;
using Jalbevo;
using UnityEngine.UI;

/// <summary>
/// Amount shown for a skate ticket reward.
/// </summary>
public class GiftTicketObj : GeneralObj
{
    public Text m_Num;

    public void SetData(int num)
    {
        m_Num.text = num.ToString();
    }
}
