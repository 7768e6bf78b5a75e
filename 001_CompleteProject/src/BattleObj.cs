/*
 * Animates one battle object that moves across a triangulated surface from server snapshots, and
 * spawns and tears down the effects tied to it. SetData stores a snapshot of position, tangent
 * velocity, triangle and start time. LateUpdate then extrapolates that snapshot each frame, moves
 * it across triangles by reflecting or sliding, smooths the transform toward the result and places
 * a screen label over it. The type predicates read the record's color code, or a character
 * record's animation and buff bits. Skill effects are spawned by effect state: orbit and warn
 * effects go under child containers, and explode effects go into a scene container. Fade, Recycle
 * and OnRemoved tear down materials, particles and containers and return the component to a pool.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class BattleObj : MonoBehaviour
{
	
	/// <summary>
	/// Depth-pass material shared by every instance and created on the first SetData. It goes first
	/// in the material list of translucent renderers, ahead of the object's own material.
	/// </summary>
	protected static Material g_DepthMat;
	/// <summary>
	/// Used for all positioning. The warn container and FadeParticle use the component's own
	/// lowercase transform instead.
	/// </summary>
	public Transform Transform;
	public UnityEngine.UI.Text m_Label;
	public UnityEngine.UI.Image m_Icon;
	/// <summary>
	/// Snapshot record. SetData turns its t0 into an absolute start or landing time, and
	/// CalcTransform rewrites position, tangent, triangle and t0 when the object bounces or changes
	/// triangle.
	/// </summary>
	public Jalbevo.DB_StageObj m_Data;
	protected BattleWnd m_BattleWnd;
	protected Jalbevo._GEOMETRY_ m_GeoData;
	/// <summary>
	/// Particle effects that follow the object each frame and are destroyed on disable. Only
	/// m_Matter0 is created in this class.
	/// </summary>
	protected ParticleSystem m_Matter0;
	protected ParticleSystem m_Matter1;
	/// <summary>
	/// Real time of the last SetData. Zero means no snapshot since disable or Recycle, which makes
	/// the next SetData snap the transform. It also marks the start of a jump and of position
	/// smoothing.
	/// </summary>
	protected float m_SetTime;
	/// <summary>
	/// Start time of rotation smoothing. It restarts on a snap and whenever the object enters a new
	/// triangle.
	/// </summary>
	protected float m_RotateTime;
	/// <summary>
	/// Last position computed by CalcTransform. A zero value, like a zero m_SetTime, forces SetData
	/// to snap.
	/// </summary>
	protected Vector3 m_ServerPosition;
	protected Transform m_OrbitTransform;
	protected Transform m_WarnTransform;

	/// <summary>
	/// Returns 0 once Recycle has cleared the data.
	/// </summary>
	public long Aid
	{
		get { return m_Data != null ? m_Data.aid : 0; }
	}

	/// <summary>
	/// Set by SetData when the incoming t0 is negative. CalcPosition clears it once the landing
	/// time has passed.
	/// </summary>
	public bool Jumping
	{
		get;
		private set;
	}

	/// <summary>
	/// Must run before the first LateUpdate, because every per-frame calculation reads m_Data,
	/// m_GeoData and m_BattleWnd.
	/// </summary>
	public virtual void SetData(BattleWnd w, Jalbevo._GEOMETRY_ geodata, Jalbevo.DB_StageObj data)
	{
		if (g_DepthMat == null)
			g_DepthMat = new Material(Shader.Find("Jalbevo/Transparent Depth Pass"));
		m_BattleWnd = w;
		m_GeoData = geodata;
		m_Data = data;
		gameObject.name = data.aid.ToString();
		// A negative t0 marks a jump, and its magnitude is the time left until landing.
		Jumping = m_Data.t0 < 0.0f;
		// A jumping object with a skill shows the skill's warn effect. A grounded one drops any
		// warn effect, except for color 13, which gets its warn effect further down.
		if (Jumping) {
			if (m_Data.cast_skill != 0)
				CreateWarnEffect(m_Data.cast_skill);
		} else if (m_Data.color != 13) {
			if (m_WarnTransform != null)
				Destroy(m_WarnTransform.gameObject);
			m_WarnTransform = null;
		}
		// Converts the relative t0 to an absolute time. For example, t0 = 0.5 gives a start 0.5 s
		// in the past, and t0 = -1.2 gives a landing 1.2 s in the future.
		m_Data.t0 = Time.realtimeSinceStartup - m_Data.t0;
		// Snaps only on the first snapshot after a reset. Later snapshots leave the transform in
		// place, so CalcTransform can blend from the old pose.
		if (m_SetTime == 0.0f || m_ServerPosition == Vector3.zero) {
			m_ServerPosition = CalcPosition();
			Transform.position = m_ServerPosition;
			Transform.rotation = CalcRotation();
			m_RotateTime = Time.realtimeSinceStartup;
		}
		m_SetTime = Time.realtimeSinceStartup;
		// Particle renderers are skipped. Sprites take the material colour as a tint, opaque
		// materials (alpha 1) are used alone, and translucent ones go after the depth pass. When
		// GetMaterial returns null, no renderer is touched.
		foreach (Renderer renderer in Transform.GetComponentsInChildren<Renderer>()) {
			if (renderer is ParticleSystemRenderer) {
				continue;
			}
			if (GetMaterial() == null) {
				continue;
			}
			if (renderer is SpriteRenderer) {
				(renderer as SpriteRenderer).color = GetMaterial().GetColor("_Color");
			} else if (GetMaterial().GetColor("_Color").a >= 1.0f) {
				renderer.sharedMaterials = new Material[] { GetMaterial() };
			} else {
				renderer.sharedMaterials = new Material[] { g_DepthMat, GetMaterial() };
			}
		}
		// Restores full label alpha, which Fade lowers to zero.
		m_Label.color = new Color(m_Label.color.r, m_Label.color.g, m_Label.color.b, 1.0f);
		CalcLabelPosition();
		// Creates the matter particle only when none exists. A destroyed Unity object also
		// compares equal to null, so one is recreated after OnDisable.
		if(m_Matter0 == null) {
			m_Matter0 = InstantiateMatter((Jalbevo.DB_StageObj.Color)data.color);
		}
		if (data.cast_skill != 0) {
			CreateOrbitEffect(data.cast_skill);
		}
		// Color 13 always requests a warn effect sized by param. CreateWarnEffect returns early if
		// one already exists.
		if (m_Data.color == 13) {
			CreateWarnEffect(data.cast_skill, m_Data.param);
		}
	}

	/// <summary>
	/// Subclasses supply the body material. A null result skips recolouring in SetData and makes
	/// Fade recycle at once.
	/// </summary>
	protected virtual Material GetMaterial()
	{
		return null;
	}

	/// <summary>
	/// Clearing m_SetTime makes the next SetData snap the transform instead of blending from a
	/// stale pose.
	/// </summary>
	protected void OnDisable()
	{
		if (m_Matter0 != null)
			Destroy(m_Matter0.gameObject);
		if (m_Matter1 != null)
			Destroy(m_Matter1.gameObject);
		m_Label.color = Color.white;
		m_SetTime = 0.0f;
	}

	/// <summary>
	/// Maps a color code to a particle prefab. Colors without a prefab return null. The instance
	/// loops, shares the object's layer and is parented to Transform.
	/// </summary>
	protected virtual ParticleSystem InstantiateMatter(Jalbevo.DB_StageObj.Color matter)
	{
		ParticleSystem par = null;
		if (matter == Jalbevo.DB_StageObj.Color.Fire)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1025/1025"));
		else if (matter == Jalbevo.DB_StageObj.Color.Water)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1029/1029"));
		else if (matter == Jalbevo.DB_StageObj.Color.Leaf)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1027/1027"));
		else if (matter == Jalbevo.DB_StageObj.Color.Gold)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1036/1036"));
		else if (matter == Jalbevo.DB_StageObj.Color.Air)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1010/1010"));
		else if (matter == Jalbevo.DB_StageObj.Color.Teleport)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1009/1009"));
		else if (matter == Jalbevo.DB_StageObj.Color.Electric) {
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1044/1044"));
		}
		if (par != null) {
			// Looping keeps the particle alive until FadeParticleCo turns looping off.
			par.loop = true;
			par.gameObject.layer = Transform.gameObject.layer;
			par.transform.parent = Transform;
		}
		return par;
	}

	/// <summary>
	/// Builds the orbit effect at most once, only for bullets and bombs and never for color 13. The
	/// skill id's sign is dropped before lookup.
	/// </summary>
	protected void CreateOrbitEffect(int skill)
	{
		if (!IsBullet() && !IsBomb()) {
			return;
		}
		if (m_Data.color == 13) {
			return;
		}
		if (m_OrbitTransform != null) {
			return;
		}
		Jalbevo._SKILL_ skillData = Jalbevo._SKILL_.GetData((uint)Mathf.Abs(skill));
		if (skillData == null || skillData.effects.Length <= 0) {
			return;
		}
		// Concatenates the effect range of each entry in the skill's effect list, in order.
		System.Collections.Generic.List<Jalbevo._EFFECT_> effList = Jalbevo._EFFECT_.Range(skillData.effects[0]).ToList();
		for (int i = 1; i < skillData.effects.Length; ++i) {
			effList.AddRange(Jalbevo._EFFECT_.Range(skillData.effects[i]));
		}
		foreach (Jalbevo._EFFECT_ eff in effList) {
			if (eff.state != Jalbevo._EFFECT_.State.Orbit) {
				continue;
			}
			Object obj = GameMainObj.Load<Object>(eff.obj);
			if (obj == null) {
				continue;
			}
			if (obj is AudioClip) {
				// The delay is in milliseconds, so 250 plays the sound after 0.25 s.
				GeneralWnd<AudioManager>.g_Self.PlaySound(obj as AudioClip, eff.delay / 1000.0f);
			}
			if (!(obj is GameObject)) {
				continue;
			}
			// The container is created only when the first GameObject effect appears, so skills
			// that only have sounds create none. Its zero local pose makes its children follow the
			// object.
			if (m_OrbitTransform == null) {
				m_OrbitTransform = new GameObject(skill.ToString()).transform;
				m_OrbitTransform.parent = Transform;
				m_OrbitTransform.localPosition = Vector3.zero;
				m_OrbitTransform.localRotation = Quaternion.identity;
			}
			GameObject go = Instantiate(obj as GameObject);
			BantimeTool.SetLayerRecursively(go, Transform.gameObject.layer);
			go.transform.parent = m_OrbitTransform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.SetActive(true);
		}
	}

	/// <summary>
	/// Spawns the skill's warn-state effects once, at the snapshot position in world space. A
	/// failed load is neither an AudioClip nor a GameObject, so the type test skips it.
	/// </summary>
	protected void CreateWarnEffect(int skill, int size)
	{
		Jalbevo._SKILL_ skillData = Jalbevo._SKILL_.GetData((uint)Mathf.Abs(skill));
		if (skillData == null || skillData.effects.Length <= 0) {
			return;
		}
		if (m_WarnTransform != null) {
			return;
		}
		System.Collections.Generic.List<Jalbevo._EFFECT_> effList = Jalbevo._EFFECT_.Range(skillData.effects[0]).ToList();
		for (int i = 1; i < skillData.effects.Length; ++i) {
			effList.AddRange(Jalbevo._EFFECT_.Range(skillData.effects[i]));
		}
		foreach (Jalbevo._EFFECT_ eff in effList) {
			if (eff.state != Jalbevo._EFFECT_.State.Warn) {
				continue;
			}
			Object obj = GameMainObj.Load<Object>(eff.obj);
			if (obj is AudioClip) {
				GeneralWnd<AudioManager>.g_Self.PlaySound(obj as AudioClip, eff.delay / 1000.0f);
			}
			if (!(obj is GameObject)) {
				continue;
			}
			if (m_WarnTransform == null) {
				m_WarnTransform = new GameObject(skill.ToString()).transform;
				m_WarnTransform.parent = transform;
				m_WarnTransform.localPosition = Vector3.zero;
				m_WarnTransform.localRotation = Quaternion.identity;
			}
			GameObject go = Instantiate(obj as GameObject);
			BantimeTool.SetLayerRecursively(go, Transform.gameObject.layer);
			go.transform.parent = m_WarnTransform;
			go.transform.position = m_Data.position;
			// Projects the tangent into the face plane. For normal (0,1,0) and tangent (1,1,0),
			// the binormal is (0,0,-1) and the in-plane tangent is (1,0,0), which becomes forward
			// with the normal as up.
			Vector3 binormal = Vector3.Cross(m_GeoData.m_FaceNormals[m_Data.triangle], m_Data.tangent);
			Vector3 tangent = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Data.triangle]);
			go.transform.rotation = Quaternion.LookRotation(tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);
			go.SetActive(true);
			foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>()) {
				// Only systems authored with a zero start size take the size, so a param of 3
				// gives them start size 3.
				if (ps.startSize == 0.0f) {
					ps.startSize = (float)size;
				}
			}
		}
		// For color 13, any existing orbit effect is replaced by the warn effect.
		if (m_OrbitTransform != null && m_WarnTransform != null && m_Data.color == 13) {
			Destroy(m_OrbitTransform.gameObject);
			m_OrbitTransform = null;
		}
	}

	/// <summary>
	/// Uses the record's param as the warn size.
	/// </summary>
	protected virtual void CreateWarnEffect(int skill)
	{
		CreateWarnEffect(skill, m_Data.param);
	}

	/// <summary>
	/// Coroutine run on the battle window, started by OnRemoved. The container sits under the scene
	/// rather than under this object, so the explosion outlives the object's recycling.
	/// </summary>
	protected IEnumerator CreateExplodeEffect(int skill)
	{
		Jalbevo._SKILL_ skillData = Jalbevo._SKILL_.GetData((uint)Mathf.Abs(skill));
		if (skillData == null || skillData.effects.Length <= 0) {
			yield break;
		}
		System.Collections.Generic.List<Jalbevo._EFFECT_> effList = Jalbevo._EFFECT_.Range(skillData.effects[0]).ToList();
		for (int i = 1; i < skillData.effects.Length; ++i) {
			effList.AddRange(Jalbevo._EFFECT_.Range(skillData.effects[i]));
		}
		Transform container = new GameObject(skillData.id.ToString()).transform;
		container.parent = m_BattleWnd.m_Scene;
		foreach (Jalbevo._EFFECT_ eff in effList) {
			if (eff.state != Jalbevo._EFFECT_.State.Explode) {
				continue;
			}
			Object obj = GameMainObj.Load<Object>(eff.obj);
			if (obj == null) {
				continue;
			}
			if (obj is AudioClip) {
				GeneralWnd<AudioManager>.g_Self.PlaySound(obj as AudioClip, eff.delay / 1000.0f);
			}
			if (!(obj is GameObject)) {
				continue;
			}
			GameObject go = Instantiate(obj as GameObject);
			BantimeTool.SetLayerRecursively(go, Transform.gameObject.layer);
			go.transform.parent = container;
			go.transform.position = m_Data.position;
			// Orients the effect along the raw tangent with the face normal as up, without
			// projecting the tangent into the face plane as the warn effect does.
			go.transform.rotation = Quaternion.LookRotation(m_Data.tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);
			go.SetActive(true);
		}
		// Polls each frame until no child particle system is playing. Objects that are not
		// particle systems do not keep the container alive, so a sound-only skill destroys it at
		// once.
		while (System.Array.Exists(container.GetComponentsInChildren<ParticleSystem>(), par => par.isPlaying)) {
			yield return null;
		}
		Destroy(container.gameObject);
	}

	/// <summary>
	/// Runs the fade on the battle window, so it continues after this object is disabled or
	/// recycled. If either side is inactive or disabled, the particle is destroyed at once, since
	/// the coroutine is not started.
	/// </summary>
	protected void FadeParticle(ParticleSystem par)
	{
		if (this.gameObject.activeSelf &&
			this.enabled &&
			m_BattleWnd.gameObject.activeSelf &&
			m_BattleWnd.enabled) {
			m_BattleWnd.StartCoroutine(FadeParticleCo(par));
		} else {
			Destroy(par.gameObject);
		}
	}

	/// <summary>
	/// Covers every particle system under this object, including matter, orbit and warn ones. With
	/// detach set, they move to the scene first, so destroying their old containers leaves them
	/// fading.
	/// </summary>
	protected void FadeParticle(bool detach)
	{
		ParticleSystem[] pss = transform.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem par in pss) {
			if (detach) {
				par.transform.parent = m_BattleWnd.m_Scene;
			}
			FadeParticle(par);
		}
	}

	/// <summary>
	/// Fades one particle over at most 0.5 s of real time and then destroys it. It stops early when
	/// the particle stops playing or the scene is gone.
	/// </summary>
	protected IEnumerator FadeParticleCo(ParticleSystem par)
	{
		if (par == null || m_BattleWnd == null || m_BattleWnd.m_Scene == null) {
			yield break;
		}
		ParticleSystemRenderer r = par.GetComponent<ParticleSystemRenderer>();
		Material src = r != null ? r.sharedMaterial : null;
		// The fading material comes from the recycler pool, so changing its colour does not alter
		// src.
		Material mat = src != null ? Jalbevo.MaterialRecycler.New(src) : null;
		// The diffuse particle shader is swapped for its transparent variant, with the depth pass
		// drawn first. Any other shader keeps the shader of src.
		if (src != null && src.shader.name == "Jalbevo/ParticleDiffuse") {
			mat.shader = Shader.Find("Jalbevo/ParticleDiffuseTransparent");
			r.sharedMaterials = new Material[] { g_DepthMat, mat };
		} else if (mat != null) {
			mat.shader = src.shader;
			r.sharedMaterial = mat;
		}
		// With looping off, the system can finish by itself and end the loop below.
		par.loop = false;
		float time = Time.realtimeSinceStartup;
		while (par != null &&
			par.isPlaying &&
			m_BattleWnd != null &&
			m_BattleWnd.m_Scene != null &&
			Time.realtimeSinceStartup < time + 0.5f) {
			if (mat != null && src != null && src.HasProperty("_Color")) {
				Color c = src.GetColor("_Color");
				// Linear fade from the source alpha. At 0.2 s the factor is 1 − 0.2/0.5 = 0.6.
				c.a *= 1.0f - ((Time.realtimeSinceStartup - time) / 0.5f);
				mat.SetColor("_Color", c);
			}
			yield return null;
		}
		// Puts the original material back before the pooled one is recycled, so the renderer does
		// not keep a material that will be reused.
		if (r != null && src != null) {
			r.sharedMaterial = src;
		}
		if (mat != null) {
			Jalbevo.MaterialRecycler.Recycle(mat);
		}
		if (par != null) {
			UnityEngine.Object.Destroy(par.gameObject);
		}
	}

	/// <summary>
	/// Fire, Water, Leaf, Gold, Air and Teleport count as matter and bounce like bullets. Electric
	/// has a matter particle but is excluded here and has its own movement rule.
	/// </summary>
	public bool IsMatter()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Fire) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Water) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Leaf) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Gold) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Air) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Teleport) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Bullets reflect off triangle edges, snap to their position without smoothing, and may get
	/// orbit and explode effects.
	/// </summary>
	public bool IsBullet()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.PlayerBullet) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.BossBullet) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.PlayerCannon) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.BossCannon) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Bombs also get orbit effects. Only the triggered kind explodes in OnRemoved.
	/// </summary>
	public bool IsBomb()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Bomb) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.HideBomb) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.TriggeredBomb) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Electric objects move in a straight line, without sliding, reflecting or clamping to the
	/// surface.
	/// </summary>
	public bool IsElectric()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Electric) {
			return true;
		}
		return false;
	}

	public bool IsStone()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.StonePlayer) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// StonePlayer counts as a player as well as a stone.
	/// </summary>
	public bool IsPlayer()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.TransparentPlayer) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.NormalPlayer) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.StonePlayer) {
			return true;
		}
		return false;
	}

	public bool IsBoss()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.TransparentBoss) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Boss) {
			return true;
		}
		return false;
	}

	public bool IsMonster()
	{
		if (m_Data == null) {
			return false;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.TransparentMonster) {
			return true;
		}
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Monster) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// This and the other animation and buff tests return false for records that are not character
	/// records.
	/// </summary>
	public bool IsDie() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return sc.animation == (uint)Jalbevo.DB_StageCharacter.Animation.Die;
	}

	public bool IsHurt() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return sc.animation == (uint)Jalbevo.DB_StageCharacter.Animation.Hurt;
	}

	public bool IsRunning() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return sc.animation == (uint)Jalbevo.DB_StageCharacter.Animation.Run;
	}

	public bool IsWalking() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return sc.animation == (uint)Jalbevo.DB_StageCharacter.Animation.Walk;
	}

	/// <summary>
	/// Each buff test masks one bit of buff_flag, and several bits can be set at once.
	/// </summary>
	public bool IsGrass() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_GRASS) != 0;
	}

	public bool IsSwamp() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_SWAMP) != 0;
	}

	public bool IsAir() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_AIR) != 0;
	}

	public bool IsDizzy() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		// The book bit also counts as dizzy, so IsBook implies IsDizzy.
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_DIZZY) != 0 ||
			(sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_BOOK) != 0;
	}

	public bool IsBook() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_BOOK) != 0;
	}

	public bool IsParalysis() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_PARALYSIS) != 0;
	}

	public bool IsBlind() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_BLIND) != 0;
	}

	public bool IsConfuse() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_CONFUSE) != 0;
	}

	public bool IsHighlighted() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_HIGHLIGHT) != 0;
	}

	public bool IsHelp() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_HELP) != 0;
	}

	public bool IsTeleported() {
		Jalbevo.DB_StageCharacter sc = m_Data as Jalbevo.DB_StageCharacter;
		if (sc == null) {
			return false;
		}
		return (sc.buff_flag & Jalbevo.DB_StageCharacter.BUFF_TELEPORT) != 0;
	}

	/// <summary>
	/// Wins only in the KillBoss or MVP states. In Irairabou mode only the SelfObj subclass wins,
	/// and in other modes any player does.
	/// </summary>
	public bool IsWin() {
		if (m_BattleWnd.State != Jalbevo.B2C_UpdateBattle.State.KillBoss &&
			m_BattleWnd.State != Jalbevo.B2C_UpdateBattle.State.MVP) {
			return false;
		}
		if (m_BattleWnd.Mode == Jalbevo.B2C_CreateBattle.Mode.Irairabou) {
			return this is SelfObj;
		}
		return IsPlayer();
	}

	protected virtual void Update()
	{
	}

	/// <summary>
	/// The transform is computed first, so the matter particles and the label use this frame's
	/// position.
	/// </summary>
	protected virtual void LateUpdate()
	{
		CalcTransform();
		CalcMatterPosition();
		CalcLabelPosition();
	}
	
	protected virtual void CalcTransform()
	{
		// May also end a jump as a side effect of CalcPosition.
		Vector3 NewPosition = CalcPosition();
		int NewTriangle = m_Data.triangle;
		// The face normal crossed with the tangent lies in the face plane at right angles to the
		// motion. The triangle-change branch rebuilds the tangent from it as forward × new normal.
		Vector3 forward = Vector3.Cross(m_GeoData.m_FaceNormals[NewTriangle], m_Data.tangent);
		forward.Normalize();
		Vector3 dir = Vector3.zero;
		// Speeds below 20 units/s hold the snapshot position. After landing, CalcPosition sets the
		// speed to 10 (10² = 100 < 400), so a landed jumper stands still.
		if (m_Data.tangent.sqrMagnitude < 400.0f) {
			NewPosition = m_Data.position;
		} else if (Jumping) {
			NewPosition = NewPosition;
		} else if (IsElectric()) {
			NewPosition = NewPosition;
		} else if (IsBullet() || IsMatter()) {
			dir = m_GeoData.MoveReflect(ref NewTriangle, forward, m_Data.position, ref NewPosition);
		} else {
			m_GeoData.MoveSlide(ref NewTriangle, forward, m_Data.position, ref NewPosition);
		}
		if (!Jumping && !IsElectric()) {
			NewPosition = m_GeoData.ClampTriangle(NewTriangle, NewPosition);
		}
		// A bounce rebases the motion at the bounce point and time, keeping the speed. A speed of
		// 25 stays 25 along the new direction.
		if (dir != Vector3.zero) {
			m_Data.t0 = Time.realtimeSinceStartup;
			m_Data.position = NewPosition;
			m_Data.tangent = dir * m_Data.tangent.magnitude;
			m_Data.triangle = NewTriangle;
		} else if (NewTriangle != m_Data.triangle) {
			m_Data.t0 = Time.realtimeSinceStartup;
			m_Data.position = NewPosition;
			m_Data.tangent = Vector3.Cross(forward, m_GeoData.m_FaceNormals[NewTriangle]).normalized * m_Data.tangent.magnitude;
			m_Data.triangle = NewTriangle;
			m_RotateTime = Time.realtimeSinceStartup;
		}
		if (Jumping) {
			// t runs from 0 at SetData to 1 at landing. The arc height is sin(πt) × speed ×
			// duration, so speed 10 over 0.8 s peaks at 8 units along the normal at t = 0.5.
			float t = Mathf.InverseLerp(m_SetTime, m_Data.t0, Time.realtimeSinceStartup);
			Vector3 binormal = Vector3.Cross(m_GeoData.m_FaceNormals[m_Data.triangle], m_Data.tangent);
			Transform.position = NewPosition + m_GeoData.m_FaceNormals[m_Data.triangle] * Mathf.Sin(Mathf.PI * t) * m_Data.tangent.magnitude * (m_Data.t0 - m_SetTime);
			Transform.rotation = CalcRotation();
		} else if (IsBullet()) {
			Transform.position = NewPosition;
			Transform.rotation = CalcRotation();
		} else {
			// The transform blends toward the target from its current pose and reaches it within
			// 0.2 s. For example, 0.05 s after SetData the blend factor is 0.25.
			float t = Mathf.Clamp01((Time.realtimeSinceStartup - m_SetTime) / 0.2f);
			Transform.position = Vector3.Lerp(Transform.position, NewPosition, t);
			t = Mathf.Clamp01((Time.realtimeSinceStartup - m_RotateTime) / 0.2f);
			Transform.rotation = Quaternion.Slerp(Transform.rotation, CalcRotation(), t);
		}
		m_ServerPosition = NewPosition;
	}

	/// <summary>
	/// Matter particles take the unsmoothed travel orientation: tangent forward, face normal up.
	/// </summary>
	protected void CalcMatterPosition()
	{
		if (m_Matter0 != null) {
			m_Matter0.transform.position = Transform.position;
			m_Matter0.transform.rotation = Quaternion.LookRotation(m_Data.tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);
		}
		if (m_Matter1 != null) {
			m_Matter1.transform.position = Transform.position;
			m_Matter1.transform.rotation = Quaternion.LookRotation(m_Data.tangent, m_GeoData.m_FaceNormals[m_Data.triangle]);
		}
	}

	/// <summary>
	/// The tangent is a velocity per second. For position (0,0,0), tangent (2,0,0) and 1.5 s
	/// elapsed, the result is (3,0,0). Before a future start time, the result stays at the
	/// position.
	/// </summary>
	protected virtual Vector3 CalcPosition()
	{
		float elapsed = Time.realtimeSinceStartup - m_Data.t0;
		if (!Jumping && elapsed < 0.0f) {
			elapsed = 0.0f;
		} else if (Jumping && elapsed > 0.0f) {
			Jumping = false;
			m_Data.t0 = Time.realtimeSinceStartup;
			elapsed = 0.0f;
			Vector3 binormal = Vector3.Cross(m_GeoData.m_FaceNormals[m_Data.triangle], m_Data.tangent);
			m_Data.tangent = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Data.triangle]);
			m_Data.tangent.Normalize();
			m_Data.tangent *= 10.0f;
			if (m_WarnTransform != null) {
				Destroy(m_WarnTransform.gameObject);
			}
			m_WarnTransform = null;
		}
		return m_Data.position + m_Data.tangent * elapsed;
	}

	/// <summary>
	/// Faces along the tangent, with the current triangle's normal as up.
	/// </summary>
	protected Quaternion CalcRotation()
	{
		Vector3 up = m_GeoData.m_FaceNormals[m_Data.triangle];
		return Quaternion.LookRotation(m_Data.tangent, up);
	}

	/// <summary>
	/// Projects the object into the scene camera and places the label on the main camera's screen
	/// at a matching point, scaled by depth.
	/// </summary>
	protected void CalcLabelPosition()
	{
		Vector3 camPos = Transform.position;
		// When the camera and object positions point to opposite sides of the origin, the point is
		// replaced with one 10000 units out along the object's direction in the camera plane. The
		// clamp below then pins the label to the view edge in that direction.
		if (Vector3.Dot(m_BattleWnd.m_SceneCamera.transform.position, camPos) < 0.0f) {
			camPos.x = Vector3.Dot(m_BattleWnd.m_SceneCamera.transform.rotation * Vector3.right, Transform.position);
			camPos.y = Vector3.Dot(m_BattleWnd.m_SceneCamera.transform.rotation * Vector3.up, Transform.position);
			camPos.z = 0.0f;
			camPos.Normalize();
			float radius = 10000.0f;
			float height = 0.0f;
			float rate = 1.0f;
			camPos *= radius * rate;
			camPos.z = -radius * height;
			camPos = m_BattleWnd.m_SceneCamera.transform.rotation * camPos;
		}
		camPos = m_BattleWnd.m_SceneCamera.WorldToScreenPoint(camPos);
		// Depth is normalised between the scene camera's clip planes. A depth of 0.4 gives a label
		// scale of 1 − 0.2 = 0.8, so nearer labels are larger.
		camPos.z = Mathf.InverseLerp(m_BattleWnd.m_SceneCamera.nearClipPlane, m_BattleWnd.m_SceneCamera.farClipPlane, camPos.z);
		m_Label.transform.localScale = Vector3.one * (1.0f - camPos.z * 0.5f);
		// Places the label 10% in front of the main camera's far plane. With near 0.3 and far
		// 1000, z is 900.03.
		camPos.z =
			GeneralWnd<GameMainObj>.g_Self.m_MainCamera.farClipPlane -
			(GeneralWnd<GameMainObj>.g_Self.m_MainCamera.farClipPlane - GeneralWnd<GameMainObj>.g_Self.m_MainCamera.nearClipPlane) * 0.1f;
		camPos = GeneralWnd<GameMainObj>.g_Self.m_MainCamera.ScreenToWorldPoint(camPos);
		// The width term is zero, so the horizontal clamp uses the full half-width. With
		// orthographicSize 360 and aspect 16/9, x stays within ±640. Vertically the label is
		// lifted 50 units and kept half its height inside.
		Vector2 sz = new Vector2(0.0f, m_Label.preferredHeight);
		camPos.x = Mathf.Clamp(camPos.x, -GeneralWnd<GameMainObj>.g_Self.m_MainCamera.orthographicSize * GeneralWnd<GameMainObj>.g_Self.m_MainCamera.aspect + sz.x / 2.0f, GeneralWnd<GameMainObj>.g_Self.m_MainCamera.orthographicSize * GeneralWnd<GameMainObj>.g_Self.m_MainCamera.aspect - sz.x / 2.0f);
		camPos.y = Mathf.Clamp(camPos.y + 50.0f, -GeneralWnd<GameMainObj>.g_Self.m_MainCamera.orthographicSize + sz.y / 2.0f, GeneralWnd<GameMainObj>.g_Self.m_MainCamera.orthographicSize - sz.y / 2.0f);
		m_Label.transform.position = camPos;
		// The icon sits left of the label, half the scaled label width plus 20 units from its
		// centre, and 2 units lower.
		if (m_Icon != null && m_Icon.gameObject.activeSelf) {
			m_Icon.transform.position =
				camPos +
				Vector3.left * (m_Label.preferredWidth * m_Label.transform.localScale.x / 2.0f + 20.0f) -
				Vector3.up * 2.0f;
		}
	}

	/// <summary>
	/// Coroutine that fades particles in place and clears the matter references so LateUpdate no
	/// longer moves them. It fades the body and label, then recycles the object. It uses scaled
	/// Time.time, unlike the real-time clocks elsewhere.
	/// </summary>
	public IEnumerator Fade()
	{
		FadeParticle(false);
		m_Matter0 = null;
		m_Matter1 = null;
		if (GetMaterial() == null) {
			Recycle();
			yield break;
		}
		// All mesh and skinned renderers share one pooled transparent material, drawn after the
		// depth pass.
		Material[] mats = new Material[2];
		mats[0] = g_DepthMat;
		mats[1] = Jalbevo.MaterialRecycler.New(GetMaterial());
		mats[1].shader = Shader.Find("Jalbevo/Transparent Diffuse");
		foreach (SkinnedMeshRenderer r in Transform.GetComponentsInChildren<SkinnedMeshRenderer>()) {
			r.sharedMaterials = mats;
		}
		foreach (MeshRenderer r in Transform.GetComponentsInChildren<MeshRenderer>()) {
			r.sharedMaterials = mats;
		}
		float time = Time.time;
		while (Time.time - time < 0.3f) {
			// Alpha falls linearly over 0.3 s, and the body colour uses the same factor. At 0.15 s
			// both are at half their base alpha.
			m_Label.color = new Color(m_Label.color.r, m_Label.color.g, m_Label.color.b, 1.0f - (Time.time - time) / 0.3f);
			Color c = GetMaterial().GetColor("_Color");
			c.a *= m_Label.color.a;
			mats[1].SetColor("_Color", c);
			foreach (SpriteRenderer r in Transform.GetComponentsInChildren<SpriteRenderer>()) {
				r.color = c;
			}
			yield return null;
		}
		Jalbevo.MaterialRecycler.Recycle(mats[1]);
		// The material arrays are emptied after the pooled material is returned, so no renderer
		// keeps it.
		foreach (SkinnedMeshRenderer r in Transform.GetComponentsInChildren<SkinnedMeshRenderer>()) {
			r.sharedMaterials = new Material[0];
		}
		foreach (MeshRenderer r in Transform.GetComponentsInChildren<MeshRenderer>()) {
			r.sharedMaterials = new Material[0];
		}
		Recycle();
	}

	/// <summary>
	/// Particles are detached and faded before the orbit and warn containers are destroyed, so
	/// their effects fade instead of vanishing. Clearing the data and times makes Aid return 0, the
	/// predicates return false, and the next SetData snap.
	/// </summary>
	public virtual void Recycle()
	{
		FadeParticle(true);
		m_Data = null;
		m_ServerPosition = Vector3.zero;
		m_SetTime = 0.0f;
		m_RotateTime = 0.0f;
		m_Matter0 = null;
		m_Matter1 = null;
		if (m_OrbitTransform != null) {
			Destroy(m_OrbitTransform.gameObject);
		}
		if (m_WarnTransform != null) {
			Destroy(m_WarnTransform.gameObject);
		}
		m_OrbitTransform = null;
		m_WarnTransform = null;
		Jalbevo.ComponentRecycler<BattleObj>.Recycle(this);
	}

	/// <summary>
	/// Returns false when the battle window is inactive or disabled, or when an elemental removal
	/// particle was spawned. Otherwise it returns true, including when only an explosion coroutine
	/// was started.
	/// </summary>
	public bool OnRemoved()
	{
		if (!m_BattleWnd.gameObject.activeSelf || !m_BattleWnd.enabled) {
			return false;
		}
		ParticleSystem par = null;
		if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Fire)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1026/1026"));
		else if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Water)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1030/1030"));
		else if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Leaf)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1028/1028"));
		else if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Gold)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1037/1037"));
		else if (m_Data.color == (uint)Jalbevo.DB_StageObj.Color.Air)
			par = Instantiate(Resources.Load<ParticleSystem>("Partical/1038/1038"));
		else if (m_Data.cast_skill != 0) {
			// Only bullets and triggered bombs with a skill explode, and the explosion runs on the
			// battle window.
			if (IsBullet() || m_Data.color == (uint)Jalbevo.DB_StageObj.Color.TriggeredBomb) {
				m_BattleWnd.StartCoroutine(CreateExplodeEffect(m_Data.cast_skill));
			}
		}
		if (par != null) {
			BantimeTool.SetLayerRecursively(par.gameObject, Transform.gameObject.layer);
			// The particle is parented to the object's parent with the object's pose copied, so it
			// stays in place after this object is recycled.
			par.transform.parent = transform.parent;
			par.transform.position = Transform.position;
			par.transform.rotation = Transform.rotation;
			m_BattleWnd.StartCoroutine(FadeParticleCo(par));
			return false;
		}
		return true;
	}
	
}
