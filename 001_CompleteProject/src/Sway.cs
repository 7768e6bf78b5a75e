/*
 * Adds a BoxCollider in Awake and plays the parent Animation when Raycast receives a point inside
 * its bounds. In the stage editor Awake returns early and leaves m_Collider unset.
 */
using System;
using UnityEngine;

public class Sway : MonoBehaviour
{
	protected Animation m_Animation;

	protected BoxCollider m_Collider;

	protected void Awake()
	{
		if (GameMainObj.g_IsStageEditor)
		{
			return;
		}
		this.m_Animation = base.GetComponentInParent<Animation>();
		if (this.m_Animation != null)
		{
			this.m_Animation.playAutomatically = false;
		}
		this.m_Collider = base.gameObject.AddComponent<BoxCollider>();
	}

	public bool Raycast(Vector3 position)
	{
		if (this.m_Collider.bounds.Contains(position))
		{
			if (this.m_Animation != null)
			{
				this.m_Animation.Play();
			}
			return true;
		}
		return false;
	}
}
