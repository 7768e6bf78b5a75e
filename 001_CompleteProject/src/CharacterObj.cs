/*
 * Drives the on-screen model of one battle character from stage data pushed into SetData. Each
 * update swaps held-item effects, picks the label text and colour, starts cast, hit, death, hurt
 * and status effects, and chooses the material. Every frame LateUpdate calls CheckMovement to pick
 * the animation clip, and CalcTransform keeps the looping status particles on the body. Particles
 * and helper transforms live in fields that SetData, CreateBuffParticle and the coroutines fill or
 * clear. Recycle destroys or clears them and returns the object to a pool, so the next SetData
 * builds the model and effects again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;

public class CharacterObj : BattleObj
{
	/// <summary>
	/// Hides the base class's m_Animation. Every member here uses this field: SetData creates it
	/// from the character model when it is null, and Recycle hands it back to the window.
	/// </summary>
	protected new Animation m_Animation;
	public _CHARACTER_ m_CharacterData;
	/// <summary>
	/// Holder objects for the skill effects started by Cast. Cast creates them lazily; Recycle, or
	/// an update whose cast skill stays zero, destroys them.
	/// </summary>
	protected Transform m_ReleaseTransform;
	protected Transform m_CastTransform;

	/// <summary>
	/// Looping status effects, one per state, null while the state is off. CreateBuffParticle
	/// creates and fades most of them, SetData handles the transparent one, and OnTeleport owns the
	/// teleport one.
	/// </summary>
	protected ParticleSystem m_ParSwamp = null;
	protected ParticleSystem m_ParAir = null;
	protected ParticleSystem m_ParDizzy = null;
	protected ParticleSystem m_ParParalysis = null;
	protected ParticleSystem m_ParBlind = null;
	protected ParticleSystem m_ParConfuse = null;
	protected ParticleSystem m_ParTransparent = null;
	protected ParticleSystem m_ParTeleport = null;
	protected ParticleSystem m_ParBook = null;

	/// <summary>
	/// Current hit points come from the stage record's param field, while the maximum comes from
	/// the character table.
	/// </summary>
	public int Hp { get { return (m_Data as DB_StageCharacter).param; } }
	public int MaxHp { get { return m_CharacterData.max_hp; } }

	public override void SetData(BattleWnd w, _GEOMETRY_ geodata, DB_StageObj data)
	{
		// Read before any field is updated so the incoming cast skill can be compared with the
		// previous one further down.
		int cast_old = m_Data != null ? m_Data.cast_skill : 0;
		m_CharacterData = _CHARACTER_.GetData((data as DB_StageCharacter).character);
		if (m_Animation == null)
		{
			m_Animation = w.NewAnimation(m_CharacterData.model);
			m_Animation.transform.parent = Transform;
			m_Animation.transform.localPosition = Vector3.zero;
			m_Animation.transform.localRotation = Quaternion.identity;
			m_Animation.transform.localScale = Vector3.one * m_CharacterData.scene_scale;
		}

		// Previous held items come from the old record and the new ones from the incoming record;
		// either side is None when its record is not a DB_StageCharacter, including the first call
		// when m_Data is null.
		DB_StageObj.Color color0 = (m_Data is DB_StageCharacter) ? (DB_StageObj.Color)(m_Data as DB_StageCharacter).matter0 : DB_StageObj.Color.None;
		DB_StageObj.Color color1 = (m_Data is DB_StageCharacter) ? (DB_StageObj.Color)(m_Data as DB_StageCharacter).matter1 : DB_StageObj.Color.None;
		DB_StageObj.Color new_color0 = (data is DB_StageCharacter) ? (DB_StageObj.Color)(data as DB_StageCharacter).matter0 : DB_StageObj.Color.None;
		DB_StageObj.Color new_color1 = (data is DB_StageCharacter) ? (DB_StageObj.Color)(data as DB_StageCharacter).matter1 : DB_StageObj.Color.None;
		// When the item held in slot 0 reappears in slot 1 and slot 0 now holds something else,
		// the existing slot 0 effect is moved to slot 1 instead of being faded and recreated.
		// Example: old (Water, None), new (Leaf, Water) keeps the Water effect and only Leaf is
		// spawned later.
		if (color0 != DB_StageObj.Color.None && color0 == new_color1 && color0 != new_color0)
		{
			if (m_Matter1 != null)
				FadeParticle(m_Matter1);
			m_Matter1 = m_Matter0;
			m_Matter0 = null;
			color1 = color0;
			color0 = DB_StageObj.Color.None;
		}
		// A slot's effect is faded when its item changed or is now empty. Unchanged slots keep
		// their running effect, and emptied ones are refilled after base.SetData.
		if (new_color0 != color0 || new_color0 == DB_StageObj.Color.None)
		{
			if (m_Matter0 != null)
			{
				FadeParticle(m_Matter0);
				m_Matter0 = null;
			}
		}
		if (new_color1 != color1 || new_color1 == DB_StageObj.Color.None)
		{
			if (m_Matter1 != null)
			{
				FadeParticle(m_Matter1);
				m_Matter1 = null;
			}
		}

		// Stone and death states are sampled before base.SetData so the transitions below (death
		// sound, leaving stone) fire only on the update that changes them.
		bool is_stone = IsStone();
		bool is_die = IsDie();

		base.SetData(w, geodata, data);
		if (data is DB_StageCharacter)
		{
			// Monsters show no label; an empty custom name falls back to the table name for the
			// current language.
			if (IsMonster())
				m_Label.text = string.Empty;
			else if ((data as DB_StageCharacter).name == string.Empty)
				m_Label.text = m_CharacterData.name[GameMainObj.GetLanguage];
			else
				m_Label.text = (data as DB_StageCharacter).name;
			// The object name joins the label and aid; label X with aid 7 gives "X(7)".
			name = string.Format("{0}({1})", m_Label.text, data.aid);
			m_Animation.GetComponent<WaitAnimation>().SetCountry((data as DB_StageCharacter).country);
			m_Icon.gameObject.SetActive(IsBoss());
		}
		if (data.cast_skill != cast_old)
		{
			// The stored skill id may be negative, so its absolute value is the table key; a
			// lookup that returns null starts nothing.
			_SKILL_ skill = _SKILL_.GetData((uint)Mathf.Abs(m_Data.cast_skill));
			if (skill != null)
				Cast((data as DB_StageCharacter).cast_angle, skill);
		}
		else if (data.cast_skill == 0)
		{
			if (m_ReleaseTransform != null)
				Destroy(m_ReleaseTransform.gameObject);
			if (m_CastTransform != null)
				Destroy(m_CastTransform.gameObject);
			m_ReleaseTransform = null;
			m_CastTransform = null;
		}
		if ((data as DB_StageCharacter).hit_skill != 0)
			StartCoroutine(CreateHitEffect((data as DB_StageCharacter).hit_skill));

		// Death wins over hurt, and each clip is only cross-faded when it is not already playing,
		// so repeated updates don't restart it. A hurt clip left over after hurt ends is stopped.
		if (IsDie() && !m_Animation.IsPlaying("dead01"))
			StartCoroutine(OnDie());
		else if (IsHurt() && !m_Animation.IsPlaying("hurt01"))
			StartCoroutine(OnHurt());
		else if (!IsHurt() && m_Animation.IsPlaying("hurt01"))
            m_Animation.Stop("hurt01");
        // Stone overrides every choice above by stopping all animation; CheckMovement keeps it
        // stopped every frame.
        if (IsStone())
            m_Animation.Stop();
        if (!is_die && IsDie())
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/die");

		// A one-shot effect marks a player leaving the stone state; FadeParticle is handed it
		// straight away.
		if (IsPlayer() && is_stone && !IsStone())
		{
			ParticleSystem mote = Instantiate(Resources.Load<ParticleSystem>("Partical/1020/1020"));
			mote.gameObject.layer = Transform.gameObject.layer;
			mote.transform.parent = transform;
			mote.transform.position = Transform.position;
			mote.transform.rotation = Transform.rotation;
			FadeParticle(mote);
		}

		// The loop effect is created once while the colour is TransparentMonster, and faded and
		// cleared once the colour changes.
		if (m_ParTransparent == null && m_Data.color == (uint)DB_StageObj.Color.TransparentMonster)
		{
			m_ParTransparent = Instantiate(Resources.Load<ParticleSystem>("Partical/1022/1022"));
			m_ParTransparent.gameObject.layer = Transform.gameObject.layer;
			m_ParTransparent.transform.parent = transform;
			m_ParTransparent.transform.position = Transform.position;
			m_ParTransparent.transform.rotation = Transform.rotation;
		}
		else if (m_ParTransparent != null && m_Data.color != (uint)DB_StageObj.Color.TransparentMonster)
		{
			FadeParticle(m_ParTransparent);
			m_ParTransparent = null;
		}

		// Slots left null, either just faded or never filled, get a new effect for the new item;
		// InstantiateMatter returns null for items without one.
		if (m_Matter0 == null)
			m_Matter0 = InstantiateMatter(new_color0);
		if (m_Matter1 == null)
			m_Matter1 = InstantiateMatter(new_color1);

		// Item effects are positioned before status effects are refreshed, after all slot changes
		// are done.
		CalcMatterPosition();
		CreateBuffParticle();
	}

	protected override Material GetMaterial()
	{
		// Stone takes priority over grass, and grass over the colour-based choice; colours not
		// listed fall back to the base material.
		if (IsStone())
			return Resources.Load<Material>("ResGUI/BattleWnd/Materials/StageObject10_StonePlayer");
		if (IsGrass())
			return m_Animation.GetComponent<WaitAnimation>().m_TransparentMaterial;
		switch ((DB_StageObj.Color)m_Data.color)
		{
		case DB_StageObj.Color.Boss:
		case DB_StageObj.Color.Monster:
		case DB_StageObj.Color.NormalPlayer:
			return m_Animation.GetComponent<WaitAnimation>().m_NormalMaterial;
		case DB_StageObj.Color.TransparentBoss:
		case DB_StageObj.Color.TransparentMonster:
		case DB_StageObj.Color.TransparentPlayer:
			return m_Animation.GetComponent<WaitAnimation>().m_TransparentMaterial;
		default:
			return base.GetMaterial();
		}
	}

	public bool HaveMatter(DB_StageObj.Color color)
	{
		// Checks both slots. Records that are not characters hold no items and return false.
		var character = m_Data as DB_StageCharacter;
		if (character == null) return false;
		return character.matter0 == (byte)color || character.matter1 == (byte)color;
	}

	/// <summary>
	/// Only Fire, Water and Leaf have effects; any other colour returns null, which leaves
	/// that slot empty.
	/// </summary>
	protected override ParticleSystem InstantiateMatter(DB_StageObj.Color matter)
	{
		ParticleSystem par = null;
		if (matter == DB_StageObj.Color.Fire)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1016/1016"));
		else if (matter == DB_StageObj.Color.Water)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1015/1015"));
		else if (matter == DB_StageObj.Color.Leaf)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1019/1019"));
		// Item effects loop until faded, share the character's layer, and are parented to this
		// object.
		if (par != null)
		{
			par.loop = true;
			par.gameObject.layer = Transform.gameObject.layer;
			par.transform.parent = transform;
		}
		// For Water, two named child systems are sized to the character's revive_range so the effect
		// matches that range.
		if (par != null && matter == DB_StageObj.Color.Water)
		{
			foreach (ParticleSystem chd in par.GetComponentsInChildren<ParticleSystem>())
				if (chd.name == "1015_5" || chd.name == "1015_6")
					chd.startSize = m_CharacterData.revive_range;
		}
		return par;
	}

	protected void Cast(sbyte cast_angle, _SKILL_ skilldata)
	{
		// A skill with no effect ranges skips straight to the cast-type dispatch below.
		if (skilldata.effects.Length > 0)

		{
			// All effect ranges of the skill are merged into one list; only Cast and Release
			// entries are used here.
			List<_EFFECT_> effects = _EFFECT_.Range(skilldata.effects[0]).ToList();
			for (int i = 1; i < skilldata.effects.Length; ++i)
				effects.AddRange(_EFFECT_.Range(skilldata.effects[i]));

			foreach (_EFFECT_ effect in effects)
			{
				if (effect.state != _EFFECT_.State.Release && effect.state != _EFFECT_.State.Cast)
					continue;

				UnityEngine.Object obj = GameMainObj.Load<UnityEngine.Object>(effect.obj);
				if (obj == null)
					continue;
				// Audio clips play through the audio manager with the delay divided by 1000 (500
				// becomes 0.5) and are then skipped, since only GameObjects are instantiated.
				if (obj is AudioClip)
					GeneralWnd<AudioManager>.g_Self.PlaySound(obj as AudioClip, effect.delay / 1000.0f);
				if (!(obj is GameObject))
					continue;
				// Cast effects share one holder placed at the character's origin, so they follow
				// the body. Release effects share another holder whose world pose is set from the
				// character's pose at cast time.
				if (effect.state == _EFFECT_.State.Cast && m_CastTransform == null)
				{
					m_CastTransform = new GameObject(skilldata.id.ToString()).transform;
					m_CastTransform.parent = Transform;
					m_CastTransform.localPosition = Vector3.zero;
					m_CastTransform.localRotation = Quaternion.identity;
				}
				else if (effect.state == _EFFECT_.State.Release && m_ReleaseTransform == null)
					m_ReleaseTransform = new GameObject(skilldata.id.ToString()).transform;
				if (effect.state == _EFFECT_.State.Release && m_ReleaseTransform != null)
				{
					m_ReleaseTransform.parent = transform;
					m_ReleaseTransform.position = Transform.position;
					// The signed byte angle maps onto degrees around the vertical axis: 0 gives
					// -180, 127 gives +180.
					m_ReleaseTransform.rotation = Transform.rotation * Quaternion.Euler(0, cast_angle * 360.0f / 127 - 180, 0);
				}
				// Each effect is placed at its holder's origin, taking the holder's pose, and its
				// whole hierarchy is put on the character's layer.
				GameObject par = Instantiate(obj as GameObject);
				TalvoviaTool.SetLayerRecursively(par, Transform.gameObject.layer);
				par.transform.parent = effect.state == _EFFECT_.State.Cast ? m_CastTransform : m_ReleaseTransform;
				par.transform.localPosition = Vector3.zero;
				par.transform.localRotation = Quaternion.identity;
			}
		}

		// Each cast type reads three entries of cast_param, so that array needs at least three
		// values whatever the type.
		switch (skilldata.cast_type)
		{
		case _SKILL_.CastType.None:
			StartCoroutine(CastNone(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		case _SKILL_.CastType.Bullet:
			StartCoroutine(CastBullet(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		case _SKILL_.CastType.Hammer:
			StartCoroutine(CastHammer(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		case _SKILL_.CastType.Bomb:
			StartCoroutine(CastBomb(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		case _SKILL_.CastType.Summon:
			StartCoroutine(CastSummon(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		case _SKILL_.CastType.Sprinkle:
			StartCoroutine(CastSprinkle(cast_angle, skilldata, skilldata.cast_param[0], skilldata.cast_param[1], skilldata.cast_param[2]));
			break;
		}
	}

	protected IEnumerator CastNone(sbyte cast_angle, _SKILL_ skilldata, int param0, int param1, int param2)
	{
		yield break;
	}

	protected IEnumerator CastBullet(sbyte cast_angle, _SKILL_ skilldata, int from_angle, int to_angle, int range)
	{
		yield break;
	}

	protected IEnumerator CastHammer(sbyte cast_angle, _SKILL_ skilldata, int angle, int range, int param2)
	{
		yield break;
	}

	protected IEnumerator CastBomb(sbyte cast_angle, _SKILL_ skilldata, int range, int countdown, int bombed_time)
	{
		yield break;
	}

	protected IEnumerator CastSummon(sbyte cast_angle, _SKILL_ skilldata, int character, int count, int param2)
	{
		yield break;
	}

	protected IEnumerator CastSprinkle(sbyte cast_angle, _SKILL_ skilldata, int range, int inclide_stone, int param2)
	{
		yield break;
	}

	/// <summary>
	/// Does nothing here; OnDie and OnHurt call it before their animations.
	/// </summary>
	protected virtual void SetVibrate() { }

	/// <summary>
	/// Hit effects are grouped under a temporary holder that is destroyed once none of its particle
	/// systems is still playing. If nothing was instantiated the check fails at once and the holder
	/// is destroyed in the same frame.
	/// </summary>
	protected IEnumerator CreateHitEffect(uint skill)
	{
		_SKILL_ skilldata = _SKILL_.GetData(skill);
		if (skilldata != null && skilldata.effects.Length > 0)
		{
			List<_EFFECT_> effects = _EFFECT_.Range(skilldata.effects[0]).ToList();
			for (int i = 1; i < skilldata.effects.Length; ++i)
				effects.AddRange(_EFFECT_.Range(skilldata.effects[i]));

			Transform par_obj_transform = new GameObject(skilldata.id.ToString()).transform;
			par_obj_transform.parent = Transform;

			foreach (_EFFECT_ effect in effects)
			{
				// Only Hit-state entries apply here; Cast and Release entries are handled by Cast.
				if (effect.state != _EFFECT_.State.Hit)
					continue;

				UnityEngine.Object obj = GameMainObj.Load<UnityEngine.Object>(effect.obj);
				if (obj == null)
					continue;
				if (obj is AudioClip)
					GeneralWnd<AudioManager>.g_Self.PlaySound(obj as AudioClip, effect.delay / 1000.0f);
				if (!(obj is GameObject))
					continue;
				GameObject par = Instantiate(obj as GameObject);
				TalvoviaTool.SetLayerRecursively(par, Transform.gameObject.layer);
				par.transform.parent = par_obj_transform;
				par.transform.position = m_Data.position;
				// Effects sit at the character's stage position, facing its tangent with the
				// normal of the triangle it stands on as up.
				par.transform.rotation = Quaternion.LookRotation(m_Data.tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);
				par.SetActive(true);
			}

			while (Array.Exists(par_obj_transform.GetComponentsInChildren<ParticleSystem>(), par => par.isPlaying))
				yield return null;
			Destroy(par_obj_transform.gameObject);
		}
	}

	protected IEnumerator OnDie()
	{
		SetVibrate();
		// The WaitAnimation component is disabled before the death clip so it no longer acts on
		// the model.
		m_Animation.GetComponent<WaitAnimation>().enabled = false;
		m_Animation.CrossFade("dead01", 0.1f);
		yield break;
	}

	protected IEnumerator OnHurt()
	{
		SetVibrate();
		m_Animation.CrossFade("hurt01", 0.1f);
		yield break;
	}

	/// <summary>
	/// One teleport effect at a time: CreateBuffParticle starts this only while m_ParTeleport is
	/// null, and the field is set straight away. The local player hears a different sound from
	/// others.
	/// </summary>
	protected IEnumerator OnTeleport()
	{
		m_ParTeleport = Instantiate(Resources.Load<ParticleSystem>("Partical/1035/1035"));
        TalvoviaTool.SetLayerRecursively(m_ParTeleport.gameObject, Transform.gameObject.layer);
        m_ParTeleport.transform.parent = transform;
		m_ParTeleport.transform.position = m_Data.position;
		m_ParTeleport.transform.rotation = Quaternion.LookRotation(m_Data.tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);

		if (this is SelfObj)
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/spring");
		else
			GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/spring2");

		// Waits until the effect stops or the field is cleared elsewhere, as Recycle does, then
		// destroys it if it is still held.
		while (m_ParTeleport != null && m_ParTeleport.isPlaying)
			yield return null;
		if (m_ParTeleport != null)
			Destroy(m_ParTeleport.gameObject);
		m_ParTeleport = null;
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();

		// Animation is chosen after the base update every frame.
		CheckMovement();
	}

	/// <summary>
	/// Each status follows the same rule: create its effect when the state turns on and the field
	/// is null, fade and clear it when the state turns off. Repeated calls in the same state change
	/// nothing.
	/// </summary>
	public void CreateBuffParticle()
	{
		bool is_buffed = IsSwamp();
		if (is_buffed && m_ParSwamp == null)
		{
			m_ParSwamp = Instantiate(Resources.Load<ParticleSystem>("Partical/1002/1002"));
            TalvoviaTool.SetLayerRecursively(m_ParSwamp.gameObject, Transform.gameObject.layer);
            m_ParSwamp.transform.parent = transform;
		}
		else if (!is_buffed && m_ParSwamp != null)
		{
			FadeParticle(m_ParSwamp);
			m_ParSwamp = null;
		}

		is_buffed = IsAir();
		if (is_buffed && m_ParAir == null)
		{
			m_ParAir = Instantiate(Resources.Load<ParticleSystem>("Partical/1003/1003"));
            TalvoviaTool.SetLayerRecursively(m_ParAir.gameObject, Transform.gameObject.layer);
            m_ParAir.transform.parent = transform;
		}
		else if (!is_buffed && m_ParAir != null)
		{
			FadeParticle(m_ParAir);
			m_ParAir = null;
		}

		is_buffed = IsDizzy();
		if (is_buffed && m_ParDizzy == null)
		{
			m_ParDizzy = Instantiate(Resources.Load<ParticleSystem>("Partical/1004/1004"));
            TalvoviaTool.SetLayerRecursively(m_ParDizzy.gameObject, Transform.gameObject.layer);
            m_ParDizzy.transform.parent = transform;
		}
		else if (!is_buffed && m_ParDizzy != null)
		{
			FadeParticle(m_ParDizzy);
			m_ParDizzy = null;
		}

		is_buffed = IsParalysis();
		if (is_buffed && m_ParParalysis == null)
		{
			m_ParParalysis = Instantiate(Resources.Load<ParticleSystem>("Partical/1043/1043"));
			TalvoviaTool.SetLayerRecursively(m_ParParalysis.gameObject, Transform.gameObject.layer);
			m_ParParalysis.transform.parent = transform;
		}
		else if (!is_buffed && m_ParParalysis != null)
		{
			FadeParticle(m_ParParalysis);
			m_ParParalysis = null;
		}

		is_buffed = IsBlind();
		if (is_buffed && m_ParBlind == null)
		{
			m_ParBlind = Instantiate(Resources.Load<ParticleSystem>("Partical/1005/1005"));
            TalvoviaTool.SetLayerRecursively(m_ParBlind.gameObject, Transform.gameObject.layer);
            m_ParBlind.transform.parent = transform;
		}
		else if (!is_buffed && m_ParBlind != null)
		{
			FadeParticle(m_ParBlind);
			m_ParBlind = null;
		}

		is_buffed = IsConfuse();
		if (is_buffed && m_ParConfuse == null)
		{
			m_ParConfuse = Instantiate(Resources.Load<ParticleSystem>("Partical/1006/1006"));
            TalvoviaTool.SetLayerRecursively(m_ParConfuse.gameObject, Transform.gameObject.layer);
            m_ParConfuse.transform.parent = transform;
		}
		else if (!is_buffed && m_ParConfuse != null)
		{
			FadeParticle(m_ParConfuse);
			m_ParConfuse = null;
		}

		is_buffed = IsBook();
		if (is_buffed && m_ParBook == null)
		{
			// Unlike the other status effects, this one is posed at the body once when it is
			// created.
			m_ParBook = Instantiate(Resources.Load<ParticleSystem>("Partical/3006/3006"));
            TalvoviaTool.SetLayerRecursively(m_ParBook.gameObject, Transform.gameObject.layer);
            m_ParBook.transform.parent = transform;
			m_ParBook.transform.position = Transform.position;
			m_ParBook.transform.rotation = Transform.rotation;
		}
		else if (!is_buffed && m_ParBook != null)
		{
			FadeParticle(m_ParBook);
			m_ParBook = null;
		}

		if (IsTeleported() && m_ParTeleport == null)
			StartCoroutine(OnTeleport());

		// The first matching case sets the label colour. For example, a stone character that the
		// local character could revive shows green instead of gray. That needs all_stone_visible
		// on the local character and Water in one of its item slots.
		if (IsHelp() && !m_BattleWnd.m_Self.IsBoss())
			m_Label.color = Color.green;
		else if (IsStone() && m_BattleWnd.m_Self.m_CharacterData.all_stone_visible && m_BattleWnd.m_Self.HaveMatter(DB_StageObj.Color.Water))
			m_Label.color = Color.green;
		else if (IsStone())
			m_Label.color = Color.gray;
		else if (IsHighlighted())
			m_Label.color = Color.red;
		else if (m_BattleWnd.Mode == B2C_CreateBattle.Mode.Single && this is SelfObj)
			m_Label.color = Color.green;
		else
			m_Label.color = Color.white;
	}

	/// <summary>
	/// The warning effect uses this character's table radius.
	/// </summary>
	protected override void CreateWarnEffect(int skill) { CreateWarnEffect(skill, m_CharacterData.radius); }

	protected override Vector3 CalcPosition()
	{
		// A landing is detected by comparing the jump flag before and after the base position
		// update. With a cast skill pending, the explosion coroutine runs on the battle window
		// rather than this object.
		bool old_jumping = Jumping;
		Vector3 setpos = base.CalcPosition();
		if (old_jumping && !Jumping && m_Data.cast_skill != 0)
			m_BattleWnd.StartCoroutine(CreateExplodeEffect(m_Data.cast_skill));
		return setpos;
	}

	protected override void CalcTransform()
	{
		base.CalcTransform();

		// Keeps the six looping status effects on the body each time the transform is recomputed.
		if (m_ParSwamp != null)
		{
			m_ParSwamp.transform.position = Transform.position;
			m_ParSwamp.transform.rotation = Transform.rotation;
		}
		if (m_ParAir != null)
		{
			m_ParAir.transform.position = Transform.position;
			m_ParAir.transform.rotation = Transform.rotation;
		}
		if (m_ParDizzy != null)
		{
			m_ParDizzy.transform.position = Transform.position;
			m_ParDizzy.transform.rotation = Transform.rotation;
		}
		if (m_ParParalysis != null)
		{
			m_ParParalysis.transform.position = Transform.position;
			m_ParParalysis.transform.rotation = Transform.rotation;
		}
		if (m_ParBlind != null)
		{
			m_ParBlind.transform.position = Transform.position;
			m_ParBlind.transform.rotation = Transform.rotation;
		}
		if (m_ParConfuse != null)
		{
			m_ParConfuse.transform.position = Transform.position;
			m_ParConfuse.transform.rotation = Transform.rotation;
		}
	}

	protected virtual void CheckMovement()
	{
		// A stone character keeps all animation stopped and skips both the clip choice and sway
		// collision.
		if (IsStone())
		{
            if (m_Animation.isPlaying)
                m_Animation.Stop();
			return;
		}

		// A hurt clip plays to the end before anything else may replace it, and a death clip is
		// never replaced.
		if (m_Animation.IsPlaying("hurt01") && m_Animation["hurt01"].normalizedTime < 1.0f)
			return;
		if (m_Animation.IsPlaying("dead01"))
			return;
		// Models have no paralysis clip, so the hurt clip is copied once under that name and set
		// to loop.
		if (!IsRunning() && !IsWalking() && IsParalysis() && m_Animation.GetClip("paralysis") == null)
		{
			m_Animation.AddClip(m_Animation["hurt01"].clip, "paralysis");
			m_Animation["paralysis"].wrapMode = WrapMode.Loop;
        }

        // Order gives priority: a jump stops animation, running or walking share the run clip,
        // then dizzy, paralysis, win, and finally the idle clip when no state applies.
        if (Jumping && m_Animation.isPlaying)
            m_Animation.Stop();
        else if (IsRunning() && !m_Animation.IsPlaying("run01"))
            m_Animation.CrossFade("run01", 0.1f);
        else if (IsWalking() && !m_Animation.IsPlaying("run01"))
            m_Animation.CrossFade("run01", 0.1f);
        else if (!IsRunning() && !IsWalking() && IsDizzy() && !m_Animation.IsPlaying("giddy01"))
            m_Animation.CrossFade("giddy01", 0.1f);
        else if (!IsRunning() && !IsWalking() && IsParalysis() && !m_Animation.IsPlaying("paralysis"))
            m_Animation.CrossFade("paralysis", 0.1f);
        else if (IsWin())
            m_Animation.CrossFade("win01", 0.1f);
        else if (!IsRunning() && !IsWalking() && !IsDizzy() && !IsParalysis() && !m_Animation.IsPlaying("wait01"))
            m_Animation.CrossFade("wait01", 0.1f);

		// Only a moving character pushes sway collision to the battle window.
		if (IsRunning() || IsWalking())
			m_BattleWnd.CollideSways(this);
	}

	public override void Recycle()
	{
		// All effects are faded and helper holders destroyed before the animation goes back to the
		// window's pool. Every reference is then cleared so the next SetData recreates the model,
		// item and status effects from scratch.
		FadeParticle(true);
		if (m_ReleaseTransform != null)
			Destroy(m_ReleaseTransform.gameObject);
		if (m_CastTransform != null)
			Destroy(m_CastTransform.gameObject);
		if (m_OrbitTransform != null)
			Destroy(m_OrbitTransform.gameObject);
		if (m_WarnTransform != null)
			Destroy(m_WarnTransform.gameObject);
		m_ReleaseTransform = null;
		m_CastTransform = null;
		m_OrbitTransform = null;
		m_WarnTransform = null;
		if (m_Animation != null)
			m_BattleWnd.RecycleAnimation(m_Animation);
		m_Animation = null;
		m_Data = null;
		m_ServerPosition = Vector3.zero;
		m_SetTime = 0;
		m_RotateTime = 0;
		m_Matter0 = null;
		m_Matter1 = null;
		m_ParSwamp = null;
		m_ParAir = null;
		m_ParDizzy = null;
		m_ParParalysis = null;
		m_ParBlind = null;
		m_ParConfuse = null;
		m_ParTransparent = null;
		m_ParTeleport = null;
		m_ParBook = null;
		// The cleared object goes back to the CharacterObj pool last, after all its state is
		// reset.
		ComponentRecycler<CharacterObj>.Recycle(this);
	}
}
