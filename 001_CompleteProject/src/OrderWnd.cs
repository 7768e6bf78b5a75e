/*
 * A popup for choosing how the character window's list is ordered. SetData marks the current order
 * by giving its image the selected sprite and every other image the unselected one. Each order
 * button plays a sound and passes its order to the character window if one is open. It then
 * destroys this popup either way. IniTransform places the popup at z -1000.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OrderWnd : GeneralWnd<OrderWnd>
{
	public Text m_AllText;
	public Text m_GetText;
	public Text m_CoinText;
	public Text m_ADText;
	public Text m_OtherText;

	public Image m_AllImg;
	public Image m_GetImg;
	public Image m_CoinImg;
	public Image m_ADImg;
	public Image m_OtherImg;

	/// <summary>
	/// SetData swaps these two sprites onto the five images.
	/// </summary>
	public Sprite m_Select;
	public Sprite m_UnSelect;

	public override void RefreshTextSelf ()
	{
		base.RefreshTextSelf ();
		TalvoviaTool.GetString (m_AllText, 68);
		TalvoviaTool.GetString (m_CoinText, 69);
		TalvoviaTool.GetString (m_OtherText, 70);
		TalvoviaTool.GetString (m_GetText, 71);
		TalvoviaTool.GetString (m_ADText, 72);
	}

	public void SetData (CharWnd.CharWnd_Order order)
	{
		// Resetting all five first leaves at most one image selected, and an order with no
		// matching case leaves them all unselected.
		m_AllImg.sprite = m_UnSelect;
		m_GetImg.sprite = m_UnSelect;
		m_CoinImg.sprite = m_UnSelect;
		m_ADImg.sprite = m_UnSelect;
		m_OtherImg.sprite = m_UnSelect;

		switch (order) {
		case CharWnd.CharWnd_Order.All:
			m_AllImg.sprite = m_Select;
			break;
		case CharWnd.CharWnd_Order.Get:
			m_GetImg.sprite = m_Select;
			break;
		case CharWnd.CharWnd_Order.Coin:
			m_CoinImg.sprite = m_Select;
			break;
		case CharWnd.CharWnd_Order.AD:
			m_ADImg.sprite = m_Select;
			break;
		case CharWnd.CharWnd_Order.Other:
			m_OtherImg.sprite = m_Select;
			break;
		}
	}

	public void UI_AllBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		// Because of this null check, picking an order while no character window is open only
		// closes the popup.
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SetOrder (CharWnd.CharWnd_Order.All);
		}
		DestroyWnd ();
	}

	public void UI_GetBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SetOrder (CharWnd.CharWnd_Order.Get);
		}
		DestroyWnd ();
	}

	public void UI_CoinBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SetOrder (CharWnd.CharWnd_Order.Coin);
		}
		DestroyWnd ();
	}

	public void UI_ADBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SetOrder (CharWnd.CharWnd_Order.AD);
		}
		DestroyWnd ();
	}

	public void UI_OtherBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/OK");
		if (GeneralWnd<CharWnd>.g_Self != null) {
			GeneralWnd<CharWnd>.g_Self.SetOrder (CharWnd.CharWnd_Order.Other);
		}
		DestroyWnd ();
	}

	/// <summary>
	/// Closes without calling SetOrder, so the character window keeps its current order.
	/// </summary>
	public void UI_CloseBtn ()
	{
		AudioManager.g_Self.PlaySound ("ResDATA/SOUND/cancel");
		DestroyWnd ();
	}

	protected override void IniTransform ()
	{
		base.IniTransform ();
		transform.position = new Vector3 (0, 0, -1000);
	}
}
