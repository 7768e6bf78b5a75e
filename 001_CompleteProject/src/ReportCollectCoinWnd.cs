/*
 * Shows the result of a coin-collecting battle. SetData stores the server message and fills the
 * server-best and self-best values, leaving the current value empty; it then builds the
 * next-reward display through RefreshReward, which RefreshTextSelf also calls. Awake runs StartCo
 * on ReportWnd's singleton. StartCo slides the window in and counts up the battle's coins. It then
 * starts the rank and record count-ups with their particle effects, and finally starts the reward
 * effect. StartCo first reads m_Protocol only after the 0.3 s slide loop, so SetData has to be
 * called by then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Jalbevo;

public class ReportCollectCoinWnd : GeneralWnd<ReportCollectCoinWnd>
{
	public Text m_ServerBestText;
	public Text m_SelfBestText;
	public  Text m_RewardText0;
	public Text m_RewardText1;

	public Text m_ServerBestValue;
	public Text m_CurrentValue;
	public Text m_SelfBestValue;

	public Text m_PreCoinObj;
	public Text m_PreTicketObj;
	public Image m_PreCharObj;
	
	/// <summary>
	/// Battle result stored by SetData and read by RefreshReward and every coroutine.
	/// </summary>
	protected B2C_FinishCollectCoinBattle m_Protocol;

	/// <summary>
	/// Clone of one reward template, created on the first RefreshReward and only re-parented and
	/// shown on later calls.
	/// </summary>
	protected GameObject m_RewardObj1;
	/// <summary>
	/// Reward particle effect: created once in RefreshReward and possibly activated at the end of
	/// StartCo.
	/// </summary>
	protected ParticleSystem m_RewardPar1;

	public override void RefreshTextSelf()
	{
		base.RefreshTextSelf();
		m_ServerBestText.GetString(252);
		m_SelfBestText.GetString(253);
		m_RewardText0.GetString(255);

		RefreshReward();
	}

	/// <summary>
	/// Looks up the BestCollectCoin achievement at the previous record when old_record is positive,
	/// otherwise at best_coin. For example, old_record 0 and best_coin 150 look up at 150, while
	/// old_record 120 looks up at 120.
	/// </summary>
	protected void RefreshReward()
	{
		_ACHIEVE_ reward = _ACHIEVE_.FindNextOrCurrent(_ACHIEVE_.Type.BestCollectCoin, m_Protocol.old_record>0?m_Protocol.old_record:m_Protocol.best_coin);

		m_RewardText1.text = TalvoviaTool.GetString(260u, reward.need);

		// Sets the reward value on the matching template (coin, ticket or character head) before
		// cloning it, so the clone carries it. The clone keeps the template's x and z but takes
		// the reward text's y. Any other reward type leaves m_RewardObj1 null.
		if(m_RewardObj1 == null)
		{
			switch (reward.getType)
			{
			case _ACHIEVE_.Get_Type.Coin:
				m_PreCoinObj.text = reward.getValue.ToString();
				m_RewardObj1 = Instantiate( m_PreCoinObj.transform.parent.gameObject ) as GameObject;
				m_RewardObj1.transform.position = new Vector3(m_PreCoinObj.transform.parent.position.x, m_RewardText1.transform.position.y, m_PreCoinObj.transform.parent.position.z);
				break;
				
			case _ACHIEVE_.Get_Type.Ticket:
				m_PreTicketObj.text = reward.getValue.ToString();
				m_RewardObj1 = Instantiate( m_PreTicketObj.transform.parent.gameObject ) as GameObject;
				m_RewardObj1.transform.position = new Vector3(m_PreTicketObj.transform.parent.position.x, m_RewardText1.transform.position.y, m_PreTicketObj.transform.parent.position.z);
				break;
				
			case _ACHIEVE_.Get_Type.Character:
				m_PreCharObj.GetHead((uint)reward.getValue);
				m_RewardObj1 = Instantiate( m_PreCharObj.transform.parent.gameObject ) as GameObject;
				m_RewardObj1.transform.position = new Vector3(m_PreCharObj.transform.parent.position.x, m_RewardText1.transform.position.y, m_PreCharObj.transform.parent.position.z);
				break;
			}
		}

		// Runs on every refresh, so the clone is always re-parented beside the reward text and
		// shown.
		if(m_RewardObj1 != null)
		{
			m_RewardObj1.transform.parent = m_RewardText1.transform.parent;
			m_RewardObj1.SetActive(true);
		}

		// When achieving_best is set, this effect is created stopped and hidden until StartCo
		// plays it. Otherwise, an effect from a different prefab is created only once best_coin
		// reaches reward.need.
		if (m_RewardPar1 == null && m_Protocol.achieving_best)
		{
			m_RewardPar1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2025/2025")) as ParticleSystem;
			m_RewardPar1.gameObject.SetLayerRecursively(m_RewardText1.gameObject.layer);
			m_RewardPar1.transform.parent = m_RewardText1.transform.parent;
			m_RewardPar1.transform.localPosition = new Vector3(352, 0, -200);
			m_RewardPar1.Stop();
			m_RewardPar1.gameObject.SetActive(false);
		}
		else if (m_RewardPar1 == null && m_Protocol.best_coin >= reward.need)
		{
			m_RewardPar1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2026/2026")) as ParticleSystem;
			m_RewardPar1.gameObject.SetLayerRecursively(m_RewardText1.gameObject.layer);
			m_RewardPar1.transform.parent = m_RewardText1.transform.parent;
			m_RewardPar1.transform.localPosition = new Vector3(352, 0, -200);
		}
	}

	protected void Awake()
	{
		GeneralWnd<ReportWnd>.g_Self.StartCoroutine(StartCo());
	}
	
	protected IEnumerator StartCo()
	{
		// The window starts at x = 640 and eases to its placed position.
		Vector3 from = new Vector3(640, transform.position.y, transform.position.z);
		Vector3 to = transform.position;
		
		float now = Time.time;
		while (Time.time-now<0.3f)
		{
			// The 0.4 power eases the motion out: at 0.15 s, t = 0.5^0.4 ≈ 0.76, so most of the
			// travel happens early.
			float t = Mathf.Pow((Time.time-now)/0.3f, 0.4f);
			transform.position = Vector3.Lerp(from, to, t);
			yield return null;
		}
		// The loop ends before t reaches 1, so the exact end position is set here.
		transform.position = to;
		
		// On a win, waits 0.7 s and then counts from 0 to lastBattleCoin over 0.4 s; the int cast
		// truncates each step.
		if(m_Protocol.win)
		{
			yield return new WaitForSeconds(0.7f);
			int from1 = 0;
			int to1 = m_Protocol.lastBattleCoin;
			
			now = Time.time;
			while (Time.time-now<0.4f)
			{
				float t = (Time.time-now) / 0.4f;
				m_CurrentValue.text = ((int)Mathf.Lerp(from1, to1, t)).ToString();
				yield return null;
			}
		}

		// Shows the exact final count whether or not the battle was won.
		m_CurrentValue.text = m_Protocol.lastBattleCoin.ToString();

		if (m_Protocol.win && m_Protocol.best_coin > m_Protocol.server_best_coin)
		{
			StartCoroutine(NewRankCo(m_Protocol.server_best_coin, m_Protocol.best_coin));
		}
		
		if (m_Protocol.win && m_Protocol.old_record > 0)
		{
			StartCoroutine(NewRecordCo(m_Protocol.old_record, m_Protocol.best_coin));
		}
		
		if (m_Protocol.win)
		{
			// Gives the count-ups started above time to run before the reward effect starts.
			if (m_Protocol.best_coin > m_Protocol.server_best_coin || m_Protocol.old_record>0)
			{
				yield return new WaitForSeconds(0.4f);//untill record/rank co
			}
		}

		// Only an effect that is still hidden is activated and played; an already active effect is
		// left as it is.
		if (m_RewardPar1 != null && !m_RewardPar1.gameObject.activeSelf)
		{
			m_RewardPar1.gameObject.SetActive(true);
			m_RewardPar1.Play();
		}

		if (m_RewardPar1 != null && !m_RewardPar1.gameObject.activeSelf)
		{
			m_RewardPar1.gameObject.SetActive(true);
			m_RewardPar1.Play();
		}
	}
	
	/// <summary>
	/// Counts the server best from 'from' toward 'to', with t measured over 0.4 s. At 0.3 s the
	/// first effect is spawned, with the number about 75% of the way. At the end a second effect is
	/// spawned, and then the first one is destroyed once it stops playing.
	/// </summary>
	protected IEnumerator NewRankCo(int from, int to)
	{
		float now = Time.time;
		while (Time.time-now<0.3f)
		{
			float t = (Time.time-now) / 0.4f;
			m_ServerBestValue.text = ((int)Mathf.Lerp(from, to, t)).ToString();
			yield return null;
		}
		
		ParticleSystem par1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2022/2022")) as ParticleSystem;
		par1.gameObject.SetLayerRecursively(m_ServerBestValue.gameObject.layer);
		par1.transform.parent = m_ServerBestValue.transform;
		par1.transform.localPosition = new Vector3(-67, 0, -100);
		
		while (Time.time-now<0.4f)
		{
			float t = (Time.time-now) / 0.4f;
			m_ServerBestValue.text = ((int)Mathf.Lerp(from, to, t)).ToString();
			yield return null;
		}
		m_ServerBestValue.text = to.ToString();
		
		ParticleSystem par2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2023/2023")) as ParticleSystem;
		par2.gameObject.SetLayerRecursively(m_ServerBestValue.gameObject.layer);
		par2.transform.parent = m_ServerBestValue.transform;
		par2.transform.localPosition = new Vector3(10, -23, 0);
		
		while (par1.isPlaying)
		{
			yield return null;
		}
		
		Destroy(par1.gameObject);
	}
	
	/// <summary>
	/// Same sequence as NewRankCo, applied to the self-best value.
	/// </summary>
	protected IEnumerator NewRecordCo(int from, int to)
	{
		float now = Time.time;
		while (Time.time-now<0.3f)
		{
			float t = (Time.time-now) / 0.4f;
			m_SelfBestValue.text = ((int)Mathf.Lerp(from, to, t)).ToString();
			yield return null;
		}
		
		ParticleSystem par1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2022/2022")) as ParticleSystem;
		par1.gameObject.SetLayerRecursively(m_SelfBestValue.gameObject.layer);
		par1.transform.parent = m_SelfBestValue.transform;
		par1.transform.localPosition = Vector3.zero;
		par1.transform.localPosition = new Vector3(-67, 0, -100);
		
		while (Time.time-now<0.4f)
		{
			float t = (Time.time-now) / 0.4f;
			m_SelfBestValue.text = ((int)Mathf.Lerp(from, to, t)).ToString();
			yield return null;
		}
		m_SelfBestValue.text = to.ToString();
		
		ParticleSystem par2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2023/2023")) as ParticleSystem;
		par2.gameObject.SetLayerRecursively(m_SelfBestValue.gameObject.layer);
		par2.transform.parent = m_SelfBestValue.transform;
		par2.transform.localPosition = new Vector3(10, -23, 0);
		
		while (par1.isPlaying)
		{
			yield return null;
		}

		Destroy(par1.gameObject);
	}
	
	public void SetData (B2C_FinishCollectCoinBattle protocol)
	{
		m_Protocol = protocol;

		m_ServerBestValue.text = m_Protocol.server_best_coin.ToString();
		m_CurrentValue.text = string.Empty;
		// Uses the same old_record-or-best_coin choice as the lookup in RefreshReward.
		m_SelfBestValue.text = m_Protocol.old_record>0?m_Protocol.old_record.ToString():m_Protocol.best_coin.ToString();

		RefreshReward();
	}
}
