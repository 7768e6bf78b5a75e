/*
 * Shows the result report of a finished Irairabou battle: server best, own best, win count, the
 * current value, and two reward rows for the next win-count and best-value steps. SetData stores
 * the message in m_Protocol, fills the value texts and builds the reward rows. RefreshTextSelf
 * reloads the labels and calls RefreshReward again, whose null guards keep repeat calls from
 * creating duplicates. Awake starts StartCo on ReportWnd.g_Self, which slides the window in and,
 * on a win, animates the new values before playing the held-back reward effects. RefreshTextSelf
 * and StartCo both read m_Protocol, so SetData has to run first; StartCo reads it only after its
 * 0.3 s slide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReportIrairabouWnd : GeneralWnd<ReportIrairabouWnd> {

    public Text m_ServerBestText;
    public Text m_SelfBestText;
    public Text m_WinCountText;
    public Text m_RewardText0;
    public Text m_RewardText1;
    public Text m_RewardText2;

    public Text m_ServerBestValue;
    public Text m_CurrentValue;
    public Text m_SelfBestValue;
    public Text m_WinCountValue;

    public Text m_PreCoinObj;
    public Text m_PreTicketObj;
    public Image m_PreCharObj;

    /// <summary>
    /// Message passed to SetData; every value, flag and reward lookup in this window reads from it.
    /// </summary>
    protected Jalbevo.B2C_FinishIrairabouBattle m_Protocol;

    /// <summary>
    /// Reward icon clones and effects for row 1 (win count) and row 2 (best value); RefreshReward
    /// creates them once and reuses them on later calls.
    /// </summary>
    protected GameObject m_RewardObj1;
    protected GameObject m_RewardObj2;
    protected ParticleSystem m_RewardPar1;
    protected ParticleSystem m_RewardPar2;

    public override void RefreshTextSelf() {
        base.RefreshTextSelf();
        m_ServerBestText.GetString(252);
        m_SelfBestText.GetString(253);
        m_WinCountText.GetString(254);
        m_RewardText0.GetString(255);

        RefreshReward();
    }

    /// <summary>
    /// For each row it looks up an achievement step and writes its requirement into the row text.
    /// It clones the matching icon template once and creates one effect: a hidden one when the
    /// message flags the step as just achieved, which StartCo shows after its animations, or a
    /// playing one when the value already meets the requirement.
    /// </summary>
    protected void RefreshReward() {
        var total = Jalbevo._ACHIEVE_.FindNextOrCurrent(Jalbevo._ACHIEVE_.Type.Irairabou,
            m_Protocol.win ? m_Protocol.total_irairabou - 1 : m_Protocol.total_irairabou);
        m_RewardText1.GetString(256, total.need);
        // This guard stops the calls from SetData and RefreshTextSelf from cloning a second icon.
        if (m_RewardObj1 == null) {
            switch (total.getType) {
                case Jalbevo._ACHIEVE_.Get_Type.Coin:
                    // The value is written into the template before cloning so the clone carries
                    // it; the template text keeps that value too.
                    m_PreCoinObj.text = total.getValue.ToString();
                    m_RewardObj1 = Instantiate(m_PreCoinObj.transform.parent.gameObject);
                    // x and z come from the template, y from the reward text, which lines the
                    // clone up with row 1.
                    m_RewardObj1.transform.position = new Vector3(
                        m_PreCoinObj.transform.parent.position.x,
                        m_RewardText1.transform.position.y,
                        m_PreCoinObj.transform.parent.position.z);
                    break;
                case Jalbevo._ACHIEVE_.Get_Type.Ticket:
                    m_PreTicketObj.text = total.getValue.ToString();
                    m_RewardObj1 = Instantiate(m_PreTicketObj.transform.parent.gameObject);
                    m_RewardObj1.transform.position = new Vector3(
                        m_PreTicketObj.transform.parent.position.x,
                        m_RewardText1.transform.position.y,
                        m_PreTicketObj.transform.parent.position.z);
                    break;
                case Jalbevo._ACHIEVE_.Get_Type.Character:
                    m_PreCharObj.GetHead((uint)total.getValue);
                    m_RewardObj1 = Instantiate(m_PreCharObj.transform.parent.gameObject);
                    m_RewardObj1.transform.position = new Vector3(
                        m_PreCharObj.transform.parent.position.x,
                        m_RewardText1.transform.position.y,
                        m_PreCharObj.transform.parent.position.z);
                    break;
            }
        }
        // If getType matched none of the three cases, the row has no icon and this step is
        // skipped.
        if (m_RewardObj1 != null) {
            m_RewardObj1.transform.parent = m_RewardText1.transform.parent;
            m_RewardObj1.SetActive(true);
        }
        // achieving_total is checked first: a freshly reached step gets an effect that starts
        // stopped and inactive, and the last step of StartCo activates and plays it.
        if (m_RewardPar1 == null && m_Protocol.achieving_total) {
            m_RewardPar1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2025/2025"));
            m_RewardPar1.gameObject.SetLayerRecursively(m_RewardText1.gameObject.layer);
            m_RewardPar1.transform.parent = m_RewardText1.transform.parent;
            // The offset is in the row parent's local space and is the same for both effect kinds
            // and both rows.
            m_RewardPar1.transform.localPosition = new Vector3(352f, 0, -200f);
            m_RewardPar1.Stop();
            m_RewardPar1.gameObject.SetActive(false);
        }
        else if (m_RewardPar1 == null && m_Protocol.total_irairabou >= total.need) {
            m_RewardPar1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2026/2026"));
            m_RewardPar1.gameObject.SetLayerRecursively(m_RewardText1.gameObject.layer);
            m_RewardPar1.transform.parent = m_RewardText1.transform.parent;
            m_RewardPar1.transform.localPosition = new Vector3(352f, 0, -200f);
        }

        var best = Jalbevo._ACHIEVE_.FindNextOrCurrent(Jalbevo._ACHIEVE_.Type.BestIrairabou,
            m_Protocol.old_record > 0 ? m_Protocol.old_record : m_Protocol.best_irairabou);
        m_RewardText2.text = TalvoviaTool.BestIrairabouToString(257, best.need);
        if (m_RewardObj2 == null) {
            switch (best.getType) {
                case Jalbevo._ACHIEVE_.Get_Type.Coin:
                    m_PreCoinObj.text = best.getValue.ToString();
                    m_RewardObj2 = Instantiate(m_PreCoinObj.transform.parent.gameObject);
                    m_RewardObj2.transform.position = new Vector3(
                        m_PreCoinObj.transform.parent.position.x,
                        m_RewardText2.transform.position.y,
                        m_PreCoinObj.transform.parent.position.z);
                    break;
                case Jalbevo._ACHIEVE_.Get_Type.Ticket:
                    m_PreTicketObj.text = best.getValue.ToString();
                    m_RewardObj2 = Instantiate(m_PreTicketObj.transform.parent.gameObject);
                    m_RewardObj2.transform.position = new Vector3(
                        m_PreTicketObj.transform.parent.position.x,
                        m_RewardText2.transform.position.y,
                        m_PreTicketObj.transform.parent.position.z);
                    break;
                    case Jalbevo._ACHIEVE_.Get_Type.Character:
                        m_PreCharObj.GetHead((uint)best.getValue);
                        m_RewardObj2 = Instantiate(m_PreCharObj.transform.parent.gameObject);
                        m_RewardObj2.transform.position = new Vector3(
                            m_PreCharObj.transform.parent.position.x,
                            m_RewardText2.transform.position.y,
                            m_PreCharObj.transform.parent.position.z);
                        break;
            }
        }
        if (m_RewardObj2 != null) {
            m_RewardObj2.transform.parent = m_RewardText2.transform.parent;
            m_RewardObj2.SetActive(true);
        }
        // Same two-way effect choice as row 1, driven by achieving_best and best_irairabou.
        if (m_RewardPar2 == null && m_Protocol.achieving_best) {
            m_RewardPar2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2025/2025"));
            m_RewardPar2.gameObject.SetLayerRecursively(m_RewardText2.gameObject.layer);
            m_RewardPar2.transform.parent = m_RewardText2.transform.parent;
            m_RewardPar2.transform.localPosition = new Vector3(352f, 0, -200f);
            m_RewardPar2.Stop();
            m_RewardPar2.gameObject.SetActive(false);
        }
        else if (m_RewardPar2 == null && m_Protocol.best_irairabou >= best.need) {
            m_RewardPar2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2026/2026"));
            m_RewardPar2.gameObject.SetLayerRecursively(m_RewardText2.gameObject.layer);
            m_RewardPar2.transform.parent = m_RewardText2.transform.parent;
            m_RewardPar2.transform.localPosition = new Vector3(352f, 0, -200f);
        }
    }

    protected void Awake() {
        // The coroutine runs on ReportWnd.g_Self rather than on this window. It first reads
        // m_Protocol after its 0.3 s slide, which leaves time for SetData.
        ReportWnd.g_Self.StartCoroutine(StartCo());
    }

    protected IEnumerator StartCo() {
        // The window slides in horizontally from x = 640 to the position it had when the coroutine
        // started.
        Vector3 from = new Vector3(640f, transform.position.y, transform.position.z);
        Vector3 to = transform.position;
        var now = Time.time;
        while (Time.time - now < 0.3f) {
            // The exponent 0.4 eases the motion out: at 0.15 s the linear 0.5 becomes about 0.76,
            // so most of the move happens early.
            float t = Mathf.Pow((Time.time - now) / 0.3f, 0.4f);
            transform.position = Vector3.Lerp(from, to, t);
            yield return null;
        }
        // The loop exits before t reaches 1, so the end position is set explicitly.
        transform.position = to;

        // A loss skips straight to the final current value.
        if (m_Protocol.win) {
            yield return new WaitForSeconds(0.7f);
            if (m_Protocol.perfect) {
                var par = Instantiate(Resources.Load<ParticleSystem>("Partical/2024/2024"));
                par.gameObject.SetLayerRecursively(gameObject.layer);
                par.transform.parent = transform;
                // This position is set in world space, not local space, even though the effect is
                // parented to the window.
                par.transform.position = new Vector3(44f, -44f, -100f);
            }

            // Counts the current value up from stored value 219 to the new one over 0.4 s. The int
            // cast truncates, so the final assignment below is needed to show the exact target.
            var fromValue = Jalbevo._VALUE_.GetValue(219);
            var toValue = m_Protocol.current_irairabou;
            now = Time.time;
            while (Time.time - now < 0.4f) {
                float t = (Time.time - now) / 0.4f;
                m_CurrentValue.text = TalvoviaTool.BestIrairabouToString(249, (int)Mathf.Lerp(fromValue, toValue, t));
                yield return null;
            }
        }
        m_CurrentValue.text = TalvoviaTool.BestIrairabouToString(249, m_Protocol.current_irairabou);

        // Both count-ups run on this window alongside StartCo. The 0.4 s wait below matches their
        // length, so the reward effects start after them.
        if (m_Protocol.win && m_Protocol.best_irairabou > m_Protocol.server_best_irairabou) {
            StartCoroutine(NewRankCo(m_Protocol.server_best_irairabou, m_Protocol.best_irairabou));
        }
        if (m_Protocol.win && m_Protocol.old_record > 0) {
            StartCoroutine(NewRecordCo(m_Protocol.old_record, m_Protocol.best_irairabou));
        }
        if (m_Protocol.win) {
            if (m_Protocol.best_irairabou > m_Protocol.server_best_irairabou || m_Protocol.old_record > 0) {
                yield return new WaitForSeconds(0.4f);
            }
        }
        // Only effects that RefreshReward created hidden are inactive here; ones already playing
        // are left alone.
        if (m_RewardPar1 != null && !m_RewardPar1.gameObject.activeSelf) {
            m_RewardPar1.gameObject.SetActive(true);
            m_RewardPar1.Play();
        }
        if (m_RewardPar2 != null && !m_RewardPar2.gameObject.activeSelf) {
            m_RewardPar2.gameObject.SetActive(true);
            m_RewardPar2.Play();
        }
    }

    /// <summary>
    /// Counts the server best text from the old value to the new one. t is scaled by 0.4 s while
    /// the first loop stops at 0.3 s, so it reaches 0.75 there (100 to 140 shows 130). Then the
    /// effect spawns, and the second loop, which shares the same start time, runs on to 1.
    /// </summary>
    protected IEnumerator NewRankCo(int from, int to) {
        float now = Time.time;
        while (Time.time - now < 0.3f) {
            float t = (Time.time - now) / 0.4f;
            m_ServerBestValue.text = TalvoviaTool.BestIrairabouToString(249, (int)Mathf.Lerp(from, to, t));
            yield return null;
        }

        var par1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2022/2022"));
        par1.gameObject.SetLayerRecursively(m_ServerBestValue.gameObject.layer);
        par1.transform.parent = m_ServerBestValue.transform;
        par1.transform.localPosition = new Vector3(-67f, 0f, -100f);
        while (Time.time - now < 0.4f) {
            float t = (Time.time - now) / 0.4f;
            m_ServerBestValue.text = TalvoviaTool.BestIrairabouToString(249, (int)Mathf.Lerp(from, to, t));
            yield return null;
        }
        // Sets the exact target and adds a second effect that stays under the text. The first
        // effect is destroyed once it stops playing.
        m_ServerBestValue.text = TalvoviaTool.BestIrairabouToString(249, to);
        var par2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2023/2023"));
        par2.gameObject.SetLayerRecursively(m_ServerBestValue.gameObject.layer);
        par2.transform.parent = m_ServerBestValue.transform;
        par2.transform.localPosition = new Vector3(10f, -23, 0f);

        while (par1.isPlaying) {
            yield return null;
        }
        Destroy(par1.gameObject);
    }

    /// <summary>
    /// Same sequence as NewRankCo, applied to the own-best text and counting from old_record to
    /// best_irairabou.
    /// </summary>
    protected IEnumerator NewRecordCo(int from, int to) {
        float now = Time.time;
        while (Time.time - now < 0.3f) {
            float t = (Time.time - now) / 0.4f;
            m_SelfBestValue.text = TalvoviaTool.BestIrairabouToString(249, (int)Mathf.Lerp(from, to, t));
            yield return null;
        }

        var par1 = Instantiate(Resources.Load<ParticleSystem>("Partical/2022/2022"));
        par1.gameObject.SetLayerRecursively(m_SelfBestValue.gameObject.layer);
        par1.transform.parent = m_SelfBestValue.transform;
        par1.transform.localPosition = Vector3.zero;
        par1.transform.localPosition = new Vector3(-67f, 0f, -100f);
        while (Time.time - now < 0.4f) {
            float t = (Time.time - now) / 0.4f;
            m_SelfBestValue.text = TalvoviaTool.BestIrairabouToString(249, (int)Mathf.Lerp(from, to, t));
            yield return null;
        }
        m_SelfBestValue.text = TalvoviaTool.BestIrairabouToString(249, to);
        var par2 = Instantiate(Resources.Load<ParticleSystem>("Partical/2023/2023"));
        par2.gameObject.SetLayerRecursively(m_SelfBestValue.gameObject.layer);
        par2.transform.parent = m_SelfBestValue.transform;
        par2.transform.localPosition = new Vector3(10f, -23, 0f);

        while (par1.isPlaying) {
            yield return null;
        }
        Destroy(par1.gameObject);
    }

    public void SetData(Jalbevo.B2C_FinishIrairabouBattle protocol) {
        m_Protocol = protocol;
        m_ServerBestValue.text = TalvoviaTool.BestIrairabouToString(249, m_Protocol.server_best_irairabou);
        // Own best shows old_record when it is positive, so NewRecordCo can count up from it to
        // best_irairabou.
        m_SelfBestValue.text = TalvoviaTool.BestIrairabouToString(249,
            m_Protocol.old_record > 0 ? m_Protocol.old_record : m_Protocol.best_irairabou);
        m_WinCountValue.text = m_Protocol.total_irairabou.ToString();
        RefreshReward();
    }
}
