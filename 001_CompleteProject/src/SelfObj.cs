/*
 * Drives the local player's character in battle: the scene camera that follows it, the screen mask
 * for stone and blind states, footstep loops by terrain, buff sound cues and device vibration.
 * SetData compares the character data read before base.SetData with the data after it, to react
 * only to changes such as turning to stone or gaining a buff. Update moves the character and then
 * positions the camera, matter and labels. CalcCamera acts only while the battle State is Keep.
 * SceneMaskCo fades the mask toward the target that GetSceneMaskTarget picks.
 */
using System;
using System.Collections;
using Jalbevo;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SelfObj : CharacterObj
{
	protected AudioSource m_Sound;

	protected AudioSource m_SoundGrass;

	protected AudioSource m_SoundSwamp;

	/// <summary>
	/// A value of 0 or more overrides the data's triangle in the LateUpdate debug drawing.
	/// </summary>
	public int m_DebugTriangle = -1;

	/// <summary>
	/// Starts at the lowest float so IsVibrating is false until the first vibration.
	/// </summary>
	protected float m_StartVibrate = -3.40282347E+38f;

	/// <summary>
	/// Zero means not yet set; CalcCamera then picks a starting up direction by mode.
	/// </summary>
	protected Vector3 m_Upwards = Vector3.zero;

	public override void SetData(BattleWnd w, _GEOMETRY_ geodata, DB_StageObj data)
	{
		// Read before base.SetData, so this holds the previous data and this.m_Data afterwards
		// holds the new data.
		DB_StageCharacter dB_StageCharacter = this.m_Data as DB_StageCharacter;
		base.SetData(w, geodata, data);
		this.m_BattleWnd.m_LastJumping = this.Jumping;
		if (!this.IsStone() || this.IsVibrating())
		{
			this.CalcCamera();
		}
		// With no previous data the mask jumps straight to its target; otherwise SceneMaskCo fades
		// it.
		if (dB_StageCharacter == null)
		{
			float nearFrom = 0f;
			float farFrom = 0f;
			this.GetSceneMaskTarget(ref nearFrom, ref farFrom);
			this.SceneMask(nearFrom, farFrom);
		}
		else
		{
			base.StartCoroutine(this.SceneMaskCo());
		}
		if (this.IsStone())
		{
			if (!this.m_BattleWnd.Hilighting)
			{
				this.m_BattleWnd.m_HilightBoss.SetActive(true);
				this.m_BattleWnd.m_HelpSelf.SetActive(true);
			}
			this.m_BattleWnd.SetGrayImage(true, this.m_BattleWnd.GrayImgs);
			// Gray stays off once the boss is killed or MVP is shown, even for a stone character.
			this.m_BattleWnd.m_SceneMask.Gray = (this.m_BattleWnd.State != B2C_UpdateBattle.State.KillBoss && this.m_BattleWnd.State != B2C_UpdateBattle.State.MVP);
			this.m_BattleWnd.m_SceneMask.Noise = false;
			// A character that was already stone cannot be revived and does not vibrate again.
			if (dB_StageCharacter.color != (byte)DB_StageObj.Color.StonePlayer && this.m_BattleWnd.CanRevive())
			{
				if (GeneralWnd<YesNoWnd>.g_Self != null)
				{
					GeneralWnd<YesNoWnd>.DestroyWnd();
				}
				if (GeneralWnd<TipWnd>.g_Self != null)
				{
					GeneralWnd<TipWnd>.DestroyWnd();
				}
				// The revive offer lasts 20 seconds of real time; ReviveWnd counts down to this
				// deadline in Irairabou mode.
				this.m_BattleWnd.ReviveDeadline = Time.realtimeSinceStartup + 20f;
				this.m_BattleWnd.m_ReviveBtn.gameObject.SetActive(true);
				this.m_BattleWnd.m_ReviveBtnText.gameObject.SetActive(this.m_BattleWnd.Mode == B2C_CreateBattle.Mode.Irairabou);
			}
			if (dB_StageCharacter.color != (byte)DB_StageObj.Color.StonePlayer)
			{
				this.SetVibrate();
			}
			// Shader.DisableKeyword is global, so this clears these skill keywords for every
			// material.
			Shader.DisableKeyword("_SKILL_CYLINDER");
			Shader.DisableKeyword("_SKILL_FAN");
			Shader.DisableKeyword("_SKILL_RECT");
		}
		else
		{
			if (this.m_BattleWnd.Mode == B2C_CreateBattle.Mode.Single || this.m_BattleWnd.Mode == B2C_CreateBattle.Mode.Tutorial1)
			{
				this.m_BattleWnd.Hilighting = false;
			}
			this.m_BattleWnd.m_HilightBoss.SetActive(false);
			this.m_BattleWnd.m_HelpSelf.SetActive(false);
			this.m_BattleWnd.m_ReviveBtn.gameObject.SetActive(false);
			this.m_BattleWnd.SetGrayImage(false, this.m_BattleWnd.GrayImgs);
			this.m_BattleWnd.m_SceneMask.Gray = false;
			this.m_BattleWnd.m_SceneMask.Noise = false;
			// Leaving the stone state closes any open revive window.
			GeneralWnd<ReviveWnd>.DestroyWnd();
		}
		// Each buff sound plays only on a transition: the flag is clear in the previous data and
		// set in the new data. For example, buff_flag going from 0 to 8 plays the confusion sound
		// once, not on every update.
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 8u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 8u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/confusion");
		}
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 16u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 16u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/dark");
		}
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 32u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 32u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/giddy_1");
		}
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 1024u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 1024u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/electric");
		}
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 1u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 1u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/slow");
		}
		if (dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 4u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 4u))
		{
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/speed");
		}
		// In Irairabou mode, gaining flag 1024 also vibrates the device.
		if (this.m_BattleWnd.Mode == B2C_CreateBattle.Mode.Irairabou && dB_StageCharacter != null && !Utility.IsFlag(dB_StageCharacter.buff_flag, 1024u) && Utility.IsFlag((this.m_Data as DB_StageCharacter).buff_flag, 1024u))
		{
			this.SetVibrate();
		}
		this.CheckMovement();
	}

	protected void SceneMask(float near, float far)
	{
		this.m_BattleWnd.m_SceneMask.m_From = near;
		this.m_BattleWnd.m_SceneMask.m_To = far;
		// Both bounds at 1.2, the clear target, turn the mask off; a value below 1.2 in either
		// bound turns it on.
		this.m_BattleWnd.m_SceneMask.Mask = (near < 1.2f || far < 1.2f);
	}

	/// <summary>
	/// Target priority: KillBoss or MVP clears the mask, then stone, then blind, else clear.
	/// Returns true when the target differs from the values passed in.
	/// </summary>
	protected bool GetSceneMaskTarget(ref float near, ref float far)
	{
		float num = near;
		float num2 = far;
		if (this.m_BattleWnd.State == B2C_UpdateBattle.State.KillBoss || this.m_BattleWnd.State == B2C_UpdateBattle.State.MVP)
		{
			near = 1.2f;
			far = 1.2f;
		}
		else if (this.IsStone())
		{
			near = 0.6f;
			far = 1f;
		}
		else if (this.IsBlind())
		{
			near = 0f;
			far = 0.2f;
		}
		else
		{
			near = 1.2f;
			far = 1.2f;
		}
		return num != near || num2 != far;
	}

	protected IEnumerator SceneMaskCo()
	{
		SceneMask mask = this.m_BattleWnd.m_SceneCamera.GetComponent<SceneMask>();
		float from_near;
		float from_far;
		if (mask != null && mask.enabled)
		{
			from_near = mask.m_From;
			from_far = mask.m_To;
		}
		else
		{
			from_near = 1.2f;
			from_far = 1.2f;
		}
		float to_near = 0f;
		float to_far = 0f;
		this.GetSceneMaskTarget(ref to_near, ref to_far);
		// The fade time is the change in the near bound divided by 3: going from 1.2 to 0.6 gives
		// 0.2 s. If near does not change, the time is 0, the loop is skipped and the final
		// assignment sets the target at once.
		float speend = Mathf.Abs(to_near - from_near) / 3f;
		float now = Time.realtimeSinceStartup;
		// Each pass compares the current target with the last one; a change ends the fade and
		// skips the final assignment below.
		while (!this.GetSceneMaskTarget(ref to_near, ref to_far) && Time.realtimeSinceStartup - now < speend)
		{
			float t = (Time.realtimeSinceStartup - now) / speend;
			this.SceneMask(Mathf.Lerp(from_near, to_near, t), Mathf.Lerp(from_far, to_far, t));
			yield return null;
		}
		if (!this.GetSceneMaskTarget(ref to_near, ref to_far))
		{
			this.SceneMask(to_near, to_far);
		}
		yield break;
	}

	protected override void Update()
	{
		this.CalcTransform();
		this.CheckMovement();
		if (!this.IsStone() || this.IsVibrating())
		{
			this.CalcCamera();
		}
		this.CalcMatterPosition();
		this.CalcLabelPosition();
	}

	protected override ParticleSystem InstantiateMatter(DB_StageObj.Color matter)
	{
		// When all_stone_visible is set and the character holds Water matter, buff particles are
		// created on every other stone character before the matter is instantiated.
		if (this.m_CharacterData.all_stone_visible && this.HaveMatter(DB_StageObj.Color.Water))
		{
			foreach (BattleObj battleObj in this.m_BattleWnd.m_Objects.Values)
			{
				if (!(battleObj == this) && battleObj is CharacterObj && battleObj.IsStone())
				{
					(battleObj as CharacterObj).CreateBuffParticle();
				}
			}
		}
		return base.InstantiateMatter(matter);
	}

	protected override void CheckMovement()
	{
		if (this.m_Sound == null)
		{
			// Each looping source is loaded on first use here and destroyed in OnDestroy.
			this.m_Sound = GeneralWnd<AudioManager>.g_Self.LoadSound("ResDATA/SOUND/10");
		}
		if (this.m_Sound != null && this.m_Sound.clip != null)
		{
			// The normal footstep loop stops at once on grass or swamp. The grass and swamp loops
			// below instead clear loop, so the current clip finishes playing.
			if ((base.IsWalking() || base.IsRunning()) && !base.IsStone() && !base.IsDie() && !base.IsGrass() && !base.IsSwamp() && !this.m_Sound.isPlaying)
			{
				this.m_Sound.loop = true;
				this.m_Sound.Play();
			}
			else if (base.IsGrass() && this.m_Sound.isPlaying)
			{
				this.m_Sound.Stop();
			}
			else if (base.IsSwamp() && this.m_Sound.isPlaying)
			{
				this.m_Sound.Stop();
			}
			else if (!base.IsWalking() && !base.IsRunning() && this.m_Sound.isPlaying)
			{
				this.m_Sound.Stop();
			}
		}
		if (this.m_SoundGrass == null)
		{
			this.m_SoundGrass = GeneralWnd<AudioManager>.g_Self.LoadSound("ResDATA/SOUND/grass");
		}
		if (this.m_SoundGrass != null && this.m_SoundGrass.clip != null)
		{
			if ((base.IsWalking() || base.IsRunning()) && !base.IsStone() && !base.IsDie() && base.IsGrass() && !this.m_SoundGrass.isPlaying)
			{
				this.m_SoundGrass.loop = true;
				this.m_SoundGrass.Play();
			}
			else if (!base.IsGrass() && this.m_SoundGrass.isPlaying)
			{
				this.m_SoundGrass.loop = false;
			}
			else if (!base.IsWalking() && !base.IsRunning() && this.m_SoundGrass.isPlaying)
			{
				this.m_SoundGrass.loop = false;
			}
		}
		if (this.m_SoundSwamp == null)
		{
			this.m_SoundSwamp = GeneralWnd<AudioManager>.g_Self.LoadSound("ResDATA/SOUND/slow_2");
		}
		if (this.m_SoundSwamp != null && this.m_SoundSwamp.clip != null)
		{
			if ((base.IsWalking() || base.IsRunning()) && !base.IsStone() && !base.IsDie() && base.IsSwamp() && !this.m_SoundSwamp.isPlaying)
			{
				this.m_SoundSwamp.loop = true;
				this.m_SoundSwamp.Play();
			}
			else if (base.IsGrass() && this.m_SoundSwamp.isPlaying)
			{
				this.m_SoundSwamp.loop = false;
			}
			else if (!base.IsSwamp() && this.m_SoundSwamp.isPlaying)
			{
				this.m_SoundSwamp.loop = false;
			}
			else if (!base.IsWalking() && !base.IsRunning() && this.m_SoundSwamp.isPlaying)
			{
				this.m_SoundSwamp.loop = false;
			}
		}
		base.CheckMovement();
	}

	protected void OnDestroy()
	{
		if (this.m_Sound != null)
		{
			UnityEngine.Object.Destroy(this.m_Sound);
		}
		if (this.m_SoundGrass != null)
		{
			UnityEngine.Object.Destroy(this.m_SoundGrass);
		}
		if (this.m_SoundSwamp != null)
		{
			UnityEngine.Object.Destroy(this.m_SoundSwamp);
		}
	}

	protected override void LateUpdate()
	{
		// m_Triangles stores three vertex indices per triangle, so triangle 5 reads entries 15, 16
		// and 17; the edges are drawn in red, green and blue.
		int num = (this.m_DebugTriangle >= 0) ? this.m_DebugTriangle : this.m_Data.triangle;
		int num2 = this.m_GeoData.m_Triangles[num * 3];
		int num3 = this.m_GeoData.m_Triangles[num * 3 + 1];
		int num4 = this.m_GeoData.m_Triangles[num * 3 + 2];
		Debug.DrawLine(this.m_GeoData.m_Vertices[num3], this.m_GeoData.m_Vertices[num4], Color.red);
		Debug.DrawLine(this.m_GeoData.m_Vertices[num4], this.m_GeoData.m_Vertices[num2], Color.green);
		Debug.DrawLine(this.m_GeoData.m_Vertices[num2], this.m_GeoData.m_Vertices[num3], Color.blue);
	}

	protected override void SetVibrate()
	{
		// Vibration is on unless the stored preference is 0, and the default is 1. m_StartVibrate
		// is set only when the device actually vibrates.
		if (PlayerPrefs.GetInt(BattleWnd.Prefs_Vibrate, 1) != 0)
		{
			this.m_StartVibrate = Time.realtimeSinceStartup;
			Handheld.Vibrate();
		}
	}

	public bool IsVibrating()
	{
		// A vibration counts for 0.1 s of real time, and only while the battle state is Keep.
		return this.m_BattleWnd.State == B2C_UpdateBattle.State.Keep && Time.realtimeSinceStartup < this.m_StartVibrate + 0.1f;
	}

	protected void CalcCamera()
	{
		if (this.m_BattleWnd.State != B2C_UpdateBattle.State.Keep)
		{
			return;
		}
		if (this.m_BattleWnd.Mode == B2C_CreateBattle.Mode.Irairabou)
		{
			this.m_BattleWnd.m_SceneCamera.orthographicSize = 6500f;
			if (this.m_Upwards == Vector3.zero)
			{
				this.m_Upwards = Vector3.back;
			}
			// Irairabou: the character's direction in the xy plane, with z dropped; the camera
			// looks back from it toward the z axis.
			Vector3 normalized = (this.Transform.position - Vector3.forward * this.Transform.position.z).normalized;
			this.m_BattleWnd.m_SceneCamera.transform.rotation = Quaternion.LookRotation(-normalized, this.m_Upwards);
			// The camera sits 9000 units back along its view direction and 800 units against its
			// up direction from the character.
			this.m_BattleWnd.m_SceneCamera.transform.position = this.Transform.position - this.m_BattleWnd.m_SceneCamera.transform.forward * 9000f - this.m_Upwards * 800f;
		}
		else
		{
			this.m_BattleWnd.m_SceneCamera.orthographicSize = 8000f;
			if (this.m_Upwards == Vector3.zero)
			{
				this.m_Upwards = Vector3.up;
			}
			// Other modes: the character's direction from the origin serves as the surface normal.
			// Two cross products make m_Upwards perpendicular to it, so the camera's up carries
			// over smoothly from frame to frame.
			Vector3 normalized2 = this.Transform.position.normalized;
			Vector3 lhs = Vector3.Cross(this.m_Upwards, normalized2);
			this.m_Upwards = Vector3.Cross(normalized2, lhs).normalized;
			// 0.261799395 rad is 15 degrees; the view direction points mostly toward the origin,
			// tilted 15 degrees toward up.
			float num = Mathf.Sin(0.261799395f);
			float num2 = Mathf.Cos(0.261799395f);
			this.m_BattleWnd.m_SceneCamera.transform.rotation = Quaternion.LookRotation(this.m_Upwards * num - normalized2 * num2, this.m_Upwards);
			// Stores the camera's actual up so the next frame starts from it.
			this.m_Upwards = this.m_BattleWnd.m_SceneCamera.transform.up;
			this.m_BattleWnd.m_SceneCamera.transform.position = this.Transform.position - this.m_BattleWnd.m_SceneCamera.transform.forward * 9000f - this.m_Upwards * 800f;
		}
		if (this.IsVibrating())
		{
			// Shakes the camera along up with an amplitude of 200. (t / 0.1) * 4π gives two sine
			// cycles over the 0.1 s vibration; at t = 0.0125 s the offset is sin(π/2) * 200 = 200.
			this.m_BattleWnd.m_SceneCamera.transform.position += this.m_Upwards * Mathf.Sin((Time.realtimeSinceStartup - this.m_StartVibrate) / 0.1f * 4f * 3.14159274f) * 200f;
		}
	}

	public override void Recycle()
	{
		// Destroys the four effect transforms if they exist and drops the references to the matter
		// and status particles.
		this.FadeParticle(true);
		if (this.m_ReleaseTransform != null)
		{
			UnityEngine.Object.Destroy(this.m_ReleaseTransform.gameObject);
		}
		if (this.m_CastTransform != null)
		{
			UnityEngine.Object.Destroy(this.m_CastTransform.gameObject);
		}
		if (this.m_OrbitTransform != null)
		{
			UnityEngine.Object.Destroy(this.m_OrbitTransform.gameObject);
		}
		if (this.m_WarnTransform != null)
		{
			UnityEngine.Object.Destroy(this.m_WarnTransform.gameObject);
		}
		this.m_ReleaseTransform = null;
		this.m_CastTransform = null;
		this.m_OrbitTransform = null;
		this.m_WarnTransform = null;
		this.m_Matter0 = null;
		this.m_Matter1 = null;
		this.m_ParSwamp = null;
		this.m_ParAir = null;
		this.m_ParDizzy = null;
		this.m_ParParalysis = null;
		this.m_ParBlind = null;
		this.m_ParConfuse = null;
		this.m_ParTransparent = null;
		this.m_ParTeleport = null;
		this.m_ParBook = null;
	}
}
