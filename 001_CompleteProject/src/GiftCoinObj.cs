/*
 * Shows a gift's coin amount as plain integer text.
 */
using UnityEngine;
using Jalbevo;
using UnityEngine.UI;

public class GiftCoinObj : GeneralObj
{
    public Text m_Num;

    public void SetData(int num)
    {
        m_Num.text = num.ToString();
    }
}
