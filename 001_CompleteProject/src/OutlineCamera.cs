/*
 * Sets pixel light count and shadow distance to zero while this camera renders, then restores the
 * values captured in Start.
 */
using UnityEngine;

public class OutlineCamera : MonoBehaviour
{
	protected int m_PixelLightCount;

	protected float m_ShadowDistance;

	protected void Start()
	{
		this.m_PixelLightCount = QualitySettings.pixelLightCount;
		this.m_ShadowDistance = QualitySettings.shadowDistance;
	}

	protected void OnPreRender()
	{
		QualitySettings.pixelLightCount = 0;
		QualitySettings.shadowDistance = 0f;
	}

	protected void OnPostRender()
	{
		QualitySettings.pixelLightCount = this.m_PixelLightCount;
		QualitySettings.shadowDistance = this.m_ShadowDistance;
	}
}
