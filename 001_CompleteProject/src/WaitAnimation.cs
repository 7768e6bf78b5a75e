using UnityEngine;

/// <summary>
/// On a character model: its materials (normal, see-through, not owned), its country's flag, and
/// the clip it plays — the idle "wait01" while playing, "win01" or "dead01" at the end of a
/// battle, or none when stopped.
/// </summary>
public class WaitAnimation : MonoBehaviour
{
    public Material m_NormalMaterial, m_TransparentMaterial, m_DarkMaterial;
    public SpriteRenderer m_Flag;

    protected Animation m_Animation;
    protected string m_Clip = "wait01";

    protected void Awake()
    {
        m_Animation = GetComponent<Animation>();
    }

    /// <summary>
    /// Plays the clip of the state when nothing else plays.
    /// </summary>
    protected void Update()
    {
        if (m_Animation != null && m_Clip != null && !m_Animation.isPlaying)
            m_Animation.CrossFade(m_Clip);
    }

    public void SetPlay() { SetClip("wait01"); }
    public void SetWin() { SetClip("win01"); }
    public void SetDead() { SetClip("dead01"); }

    public void SetStop()
    {
        m_Clip = null;
        if (m_Animation != null) m_Animation.Stop();
    }

    protected void SetClip(string clip)
    {
        m_Clip = clip;
        if (m_Animation != null) m_Animation.CrossFade(clip);
    }

    /// <summary>
    /// Shows the country's flag on the model; 0 shows none.
    /// </summary>
    public void SetCountry(uint countryXid)
    {
        if (m_Flag == null) return;
        m_Flag.sprite = TalvoviaTool.FlagSprite(countryXid);
        m_Flag.enabled = m_Flag.sprite != null;
    }
}
