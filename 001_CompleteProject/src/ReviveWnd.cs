/*
 * This is the revive dialog, and it adapts to the current battle's mode. Ini hides the ad option
 * in Single and Tutorial1 and shows it in Irairabou and Multiple. RefreshTextSelf fills in
 * localized text and the coin figures. Update counts down to BattleWnd.ReviveDeadline, in
 * Irairabou only, and closes the window when time runs out. The buttons only send revive requests
 * over NetworkTask.ConnBypass. Every method reads GeneralWnd<BattleWnd>.g_Self without a null
 * check, so a battle window must exist while this one is open.
 */
using Jalbevo;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ReviveWnd : GeneralWnd<ReviveWnd>
{
	public Text m_Title;

	public Text m_Text1;

	public Text m_Text2;

	public Text m_AdText;

	public Text m_CoinText;

	public Text m_CostCoin;

	public Text m_MyCoin;

	public Button m_ADBtn;

	public Button m_CoinBtn;

	public Image m_Image;

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Irairabou)
		{
			// Remaining seconds are rounded up: with 3.2 s left the title shows 4.
			TalvoviaTool.GetString(this.m_Title, 10u, new object[]
			{
				Mathf.CeilToInt(GeneralWnd<BattleWnd>.g_Self.ReviveDeadline - Time.realtimeSinceStartup)
			});
		}
		else
		{
			TalvoviaTool.GetString(this.m_Title, 142u);
		}
		if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Single || GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Tutorial1)
		{
			TalvoviaTool.GetString(this.m_Text2, 143u);
		}
		else if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Irairabou || GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Multiple)
		{
			TalvoviaTool.GetString(this.m_Text2, 12u);
		}
		TalvoviaTool.GetString(this.m_Text1, 11u);
		TalvoviaTool.GetString(this.m_CoinText, 69u);
		TalvoviaTool.GetString(this.m_AdText, 13u);
		// The cost comes from _VALUE_ entry 1; the player's current coins come from GData.
		this.m_CostCoin.text = _VALUE_.GetValue(1u).ToString();
		this.m_MyCoin.text = GData.g_PlayerData.GetPoint().ToString();
	}

	protected override void Ini()
	{
		base.Ini();
		if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Single || GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Tutorial1)
		{
			this.m_ADBtn.gameObject.SetActive(false);
			this.m_Text1.gameObject.SetActive(false);
			this.m_CoinText.gameObject.SetActive(false);
			this.m_AdText.gameObject.SetActive(false);
			this.m_CostCoin.gameObject.SetActive(false);
			this.m_Image.gameObject.SetActive(false);
			// With the ad button hidden, the coin button is centered at local x = 0 and moved 50
			// units down.
			this.m_CoinBtn.transform.localPosition = new Vector3(0f, this.m_CoinBtn.transform.localPosition.y - 50f, this.m_CoinBtn.transform.localPosition.z);
		}
		else if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Irairabou || GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Multiple)
		{
			this.m_ADBtn.gameObject.SetActive(true);
			this.m_Text1.gameObject.SetActive(true);
			this.m_CoinText.gameObject.SetActive(true);
			this.m_AdText.gameObject.SetActive(true);
			this.m_CostCoin.gameObject.SetActive(true);
			this.m_Image.gameObject.SetActive(true);
			// Places the coin button mirrored across world x = 0 from the ad button.
			this.m_CoinBtn.transform.position = new Vector3(-this.m_ADBtn.transform.position.x, this.m_CoinBtn.transform.position.y, this.m_CoinBtn.transform.position.z);
		}
	}

	protected override void Update()
	{
		if (GeneralWnd<BattleWnd>.g_Self.Mode != B2C_CreateBattle.Mode.Irairabou)
		{
			return;
		}
		if (GeneralWnd<BattleWnd>.g_Self.ReviveDeadline > Time.realtimeSinceStartup)
		{
			TalvoviaTool.GetString(this.m_Title, 10u, new object[]
			{
				Mathf.CeilToInt(GeneralWnd<BattleWnd>.g_Self.ReviveDeadline - Time.realtimeSinceStartup)
			});
		}
		else
		{
			// Once the deadline has passed, the window destroys itself, so no later revive can be
			// requested from it.
			GeneralWnd<ReviveWnd>.g_Self.DestroySelf();
		}
	}

	public void UI_ADBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		// The ad revive is requested only when a rewarded video is ready; otherwise tip string 91
		// is shown.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			NetworkTask.ConnBypass.Send(new C2B_ReviveAD());
		}
		else
		{
			TipWnd.Create(TalvoviaTool.GetString(91u), null);
		}
	}

	public void UI_CoinBtn()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
		ProtocolData data;
		// Single and Tutorial1 send their own revive request; every other mode sends the coin
		// request.
		if (GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Single || GeneralWnd<BattleWnd>.g_Self.Mode == B2C_CreateBattle.Mode.Tutorial1)
		{
			data = new C2B_ReviveSingle();
		}
		else
		{
			data = new C2B_ReviveCoin();
		}
		NetworkTask.ConnBypass.Send(data);
	}

	public void UI_Close()
	{
		GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
		GeneralWnd<ReviveWnd>.DestroyWnd();
	}

	protected override void IniTransform()
	{
		base.IniTransform();
		base.transform.position = new Vector3(0f, 0f, -500f);
	}
}
