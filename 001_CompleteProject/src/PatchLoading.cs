/*
 * Patch-loading screen that shows a percentage and fades its image. Start fades the image from
 * black to white over 0.4 s. FadeOut reverses that and fades the text too, and is an IEnumerable
 * for the caller to step through. Both fades use real time, so the time scale does not affect
 * them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PatchLoading : GeneralWnd<PatchLoading>
{
	public Image m_Image;
	public Text m_LoadingText;

	#region Public Methods
	public void SetProgress(float progress)
	{
		m_LoadingText.text = Mathf.FloorToInt(progress* 100).ToString() + "%";
	}


	protected override void Start()
	{
		this.StartCoroutine(this.FadeIn());
	}

	protected IEnumerator FadeIn()
	{
		float now = Time.realtimeSinceStartup;

		while(Time.realtimeSinceStartup - now < 0.4f)
		{
			// At 0.2 s, t is 0.5, giving a mid-grey image.
			float t = (Time.realtimeSinceStartup - now) / 0.4f;
			m_Image.color = new Color(t, t, t, 1);

			yield return null;
		}

		// Snaps to the end colour, because the last loop frame stops short of t = 1.
		m_Image.color = Color.white;
	}


	public IEnumerable FadeOut()
	{
		float now = Time.realtimeSinceStartup;

		while(Time.realtimeSinceStartup - now < 0.4f)
		{
			float t = 1f - (Time.realtimeSinceStartup - now) / 0.4f;
			m_Image.color = new Color(t, t, t, 1);
			// Only the text alpha changes; its RGB is kept.
			m_LoadingText.color = new Color(m_LoadingText.color.r, m_LoadingText.color.g, m_LoadingText.color.b, t);
			yield return null;
		}

		m_Image.color = Color.black;
	}
	#endregion
}
