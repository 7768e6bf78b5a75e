/*
 * A full-screen image effect that blits the camera image through its material, using a ramp
 * texture and a From/To range. Gray, Noise and Mask each switch a pair of ON/OFF shader keywords.
 * Turning any of them on enables the component; turning one off disables the component only when
 * the other two ON keywords are also off. Each getter reports true only while the component is
 * enabled.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	[ExecuteInEditMode]
	public class SceneMask : ImageEffectBase
	{
		public Texture2D m_Ramp;

		public float m_From = 0.6f;

		public float m_To = 1f;

		public bool Gray
		{
			get
			{
				return base.enabled && base.material.IsKeywordEnabled("_GRAY_ON");
			}
			set
			{
				if (value)
				{
					base.enabled = true;
					base.material.EnableKeyword("_GRAY_ON");
					base.material.DisableKeyword("_GRAY_OFF");
				}
				else
				{
					base.material.EnableKeyword("_GRAY_OFF");
					base.material.DisableKeyword("_GRAY_ON");
					if (!base.material.IsKeywordEnabled("_NOISE_ON") && !base.material.IsKeywordEnabled("_MASK_ON"))
					{
						base.enabled = false;
					}
				}
			}
		}

		public bool Noise
		{
			get
			{
				return base.enabled && base.material.IsKeywordEnabled("_NOISE_ON");
			}
			set
			{
				if (value)
				{
					base.enabled = true;
					base.material.EnableKeyword("_NOISE_ON");
					base.material.DisableKeyword("_NOISE_OFF");
				}
				else
				{
					base.material.EnableKeyword("_NOISE_OFF");
					base.material.DisableKeyword("_NOISE_ON");
					if (!base.material.IsKeywordEnabled("_GRAY_ON") && !base.material.IsKeywordEnabled("_MASK_ON"))
					{
						base.enabled = false;
					}
				}
			}
		}

		public bool Mask
		{
			get
			{
				return base.enabled && base.material.IsKeywordEnabled("_MASK_ON");
			}
			set
			{
				if (value)
				{
					base.enabled = true;
					base.material.EnableKeyword("_MASK_ON");
					base.material.DisableKeyword("_MASK_OFF");
				}
				else
				{
					base.material.EnableKeyword("_MASK_OFF");
					base.material.DisableKeyword("_MASK_ON");
					if (!base.material.IsKeywordEnabled("_GRAY_ON") && !base.material.IsKeywordEnabled("_NOISE_ON"))
					{
						base.enabled = false;
					}
				}
			}
		}

		protected void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			// These values are set on every rendered frame, so changes to m_From and m_To, such as
			// SelfObj's mask fade, take effect on the next frame.
			base.material.SetTexture("_RampTex", this.m_Ramp);
			base.material.SetFloat("_From", this.m_From);
			base.material.SetFloat("_To", this.m_To);
			Graphics.Blit(source, destination, base.material);
		}
	}
}
