/*
 * Before the attached camera culls each frame, this component switches renderers on or off and
 * turns particle emission on or off for objects on the same layer as its own GameObject. Awake
 * caches the camera and collects the matching renderers and particle systems once, so objects
 * created later are not included. Particle systems without a parent are skipped.
 */
using System;
using UnityEngine;

public class HorizonCulling : MonoBehaviour
{
	public Camera m_Camera;
	public Renderer[] m_Renderers;
	public ParticleSystem[] m_Particles;

	protected bool Predicate(Renderer renderer)
	{
		return renderer.gameObject.layer == this.gameObject.layer;
	}

	protected bool Predicate(ParticleSystem par)
	{
		return par.gameObject.layer == this.gameObject.layer && par.transform.parent != null;
	}

	protected void Awake()
	{
		this.m_Camera = base.GetComponent<Camera>();
		this.m_Renderers = Array.FindAll<Renderer>(UnityEngine.Object.FindObjectsOfType<Renderer>(), new Predicate<Renderer>(this.Predicate));
		this.m_Particles = Array.FindAll<ParticleSystem>(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), new Predicate<ParticleSystem>(this.Predicate));
	}

	protected void OnPreCull()
	{
		Vector3[] array = new Vector3[8];
		for (int i = 0; i < 8; i++)
		{
			// Builds the eight box-corner sign vectors: i = 5 gives (5/4, 5%4/2, 5%2) = (1, 0, 1),
			// which maps through *2-1 to (1, -1, 1).
			array[i] = new Vector3((float)(i / 4) * 2f - 1f, (float)(i % 4 / 2) * 2f - 1f, (float)(i % 2) * 2f - 1f);
		}
		for (int j = 0; j < this.m_Renderers.Length; j++)
		{
			if (!(this.m_Renderers[j] == null))
			{
				int num = 0;
				while (num < 8)
				{
					Vector3 vector = this.m_Renderers[j].bounds.center + Vector3.Scale(this.m_Renderers[j].bounds.extents, array[num]);
					vector = this.m_Camera.transform.InverseTransformPoint(vector);
					// The first corner that is behind the camera (local z below 0) or more than
					// 10000 units off its view axis (squared distance above 1e8) ends the loop
					// with num below 8, which keeps the renderer enabled.
					if (vector.z < 0f || vector.x * vector.x + vector.y * vector.y > 1E+08f)
					{
						break;
					}
					num++;
				}
				this.m_Renderers[j].enabled = (num < 8);
			}
		}
		for (int k = 0; k < this.m_Particles.Length; k++)
		{
			if (!(this.m_Particles[k] == null))
			{
				ParticleSystem.EmissionModule emission = this.m_Particles[k].emission;
				// Emission stays on while the world position, projected onto the camera's forward
				// axis, is at most 100.
				emission.enabled = (Vector3.Dot(this.m_Camera.transform.forward, this.m_Particles[k].transform.position) <= 100f);
			}
		}
	}
}
