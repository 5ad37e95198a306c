/*
 * Shows a row of status icons for one battle unit and plays a matching sound whenever a buff or
 * ailment is added, re-applied or removed. Add and Delete keep one stack count per category and
 * create or destroy a single shared icon object for it. AddInstance and RemoveInstance then call
 * PlaceIcons to lay the row out again. Once the row reaches m_BlinkingStartIcon icons, the later
 * ones share the last slot, and Update shows them one at a time on a timer. Short one-shot effects
 * go into a separate list, which Update empties as they stop playing, and isActing reports whether
 * any remain.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("")] public class AnimLogStatusIconsScript : MonoBehaviour
{
  /// <summary>
  /// Horizontal spacing between icon slots in local units; slot i sits at x = i * 48.
  /// </summary>
  static float IconWidth = 48.0f;

  /// <summary>
  /// Per-category stack counts. Each Add raises one and each Delete lowers it, and the icon goes
  /// only when the count falls to zero or below, so two Adds need two Deletes.
  /// </summary>
  protected int m_BarrierCount = 0;
  protected int m_GuardCount = 0;
  protected int m_IllnessCount = 0;
  protected int m_NotSkillCount = 0;
  protected int m_PoisonCount = 0;
  /// <summary>
  /// Seconds left before the shared slot shows its next icon; Update counts it down and refills it
  /// from m_IconTimerMax.
  /// </summary>
  protected float m_IconTimer = 0;

	/// <summary>
	/// Index into m_Icons of the icon shown in the shared slot, or -1 while none is chosen; with
	/// three icons or fewer, Update sets it to m_BlinkingStartIcon - 1.
	/// </summary>
	protected int m_IconNow = -1;
  protected float m_IconTimerMax = 1.0f;
  /// <summary>
  /// With the default 3, icons 0 and 1 get their own slots and every icon from index 2 on shares
  /// the third slot.
  /// </summary>
  protected int m_BlinkingStartIcon = 3;

  /// <summary>
  /// Icons parented to this object, in the order they were added; that order decides their slots.
  /// </summary>
  private List<GameObject> m_Icons = new List<GameObject>();
	/// <summary>
	/// One-shot effects placed beside the icons; Update destroys each one once it has finished.
	/// </summary>
	private List<GameObject> m_Anims = new List<GameObject>();

  public GameObject m_PrefabBarrier;
  public GameObject m_PrefabGuard;
  public GameObject m_PrefabStun;
  public GameObject m_PrefabConfusion;
  public GameObject m_PrefabPoison;
  public GameObject m_PrefabIllness;
  public GameObject m_PrefabNotSkill;
  
  protected GameObject m_InstanceBarrier;
  protected GameObject m_InstanceGuard;
  protected GameObject m_InstanceStun;
  protected GameObject m_InstanceConfusion;
  protected GameObject m_InstancePoison;
  protected GameObject m_InstanceIllness;
  protected GameObject m_InstanceNotSkill;

  public GameObject m_PrefabObjBarrierBk;

  public void Clear()
  {
    // ここでは、インスタンスに触れない
  }

  /// <summary>
  /// Parents the effect to this object's parent, so it sits at that parent's origin and not at an
  /// icon slot; with no parent it falls back to this object.
  /// </summary>
  private void AddAnimInstance(GameObject instance){
    if(instance==null){ return; }
    Transform pt = transform.parent;
    if(pt==null){ pt = transform; }
		instance.transform.parent = pt;
		instance.transform.localPosition = Vector3.zero;
		m_Anims.Add(instance);
	}

  /// <summary>
  /// Ignores null; otherwise appends the icon to the end of the row and lays the row out again, so
  /// a new icon takes the next free slot or joins the shared one.
  /// </summary>
  private void AddInstance(GameObject instance)
  {
    if(instance==null){ return; }
    instance.transform.parent = transform;
    instance.transform.localPosition = Vector3.zero;
    m_Icons.Add(instance);
    PlaceIcons();
  }

  private void RemoveInstance(GameObject instance)
  {
    if(instance==null){ return; }
    instance.transform.parent = null;
    m_Icons.Remove(instance);
    Destroy(instance);
    // If the shown index now points past the end, the rotation restarts: m_IconNow goes back to -1
    // and the timer to zero, so the next Update chooses again at once.
    if(m_IconNow > (m_Icons.Count - 1)){
      m_IconNow = -1;
      m_IconTimer = 0.0f;
    }
    PlaceIcons();
  }

  /// <summary>
  /// Splits the row into fixed slots and one shared slot. Example with m_BlinkingStartIcon 3: two
  /// icons give numNormal 2, numRest 0 and x = 0, 48. Five icons give numNormal 2, numRest 3, with
  /// icons 2 to 4 all at x = 96 and only the one at m_IconNow active.
  /// </summary>
  private void PlaceIcons()
  {
    int numNormal = m_Icons.Count;
    int numRest = 0;
    if(m_Icons.Count >= m_BlinkingStartIcon) {
      numNormal = m_BlinkingStartIcon - 1;
      numRest = m_Icons.Count - m_BlinkingStartIcon + 1;
    }
    
    for(int i=0;i<numNormal;i++){
      Vector3 pos = m_Icons[i].transform.localPosition;
      pos.x = i * IconWidth;
      m_Icons[i].transform.localPosition = pos;
      m_Icons[i].SetActive(true);
    }

    for(int i=numNormal;i<(numNormal+numRest);i++){
      Vector3 pos = m_Icons[i].transform.localPosition;
      pos.x = numNormal * IconWidth;
      m_Icons[i].transform.localPosition = pos;
			// Right after an add, m_IconNow may still be -1, so every icon in the shared slot
			// stays hidden until Update chooses one.
			if(i == m_IconNow){
      	m_Icons[i].SetActive(true);
			} else {
				m_Icons[i].SetActive(false);
			}
    }
  }

	/// <summary>
	/// True while any one-shot effect spawned by Delete is still in the list.
	/// </summary>
	public bool isActing
	{
		get {
			return (m_Anims.Count > 0);
		}
	}

  /// <summary>
  /// Each frame this first walks m_Anims backwards, so RemoveAt does not skip entries still to be
  /// checked, and then advances the shared icon slot.
  /// </summary>
  void Update () {
		// 終了したエフェクトがあれば、削除する.
		for(int i=m_Anims.Count-1;i>=0;i--){
			GameObject anim = m_Anims[i];
			// An effect already destroyed elsewhere compares equal to null under Unity's object
			// equality, so it is only dropped from the list.
			if(anim == null){
				m_Anims.RemoveAt(i);
				continue;
			}
			// An effect counts as finished when neither the animation check nor the particle check
			// of AnimLog.Action.Utl reports it playing; it is then removed and destroyed.
			if(AnimLog.Action.Utl.isPlaying(anim)==false && AnimLog.Action.Utl.isPlayingParticle(anim)==false){
				m_Anims.RemoveAt(i);
				Destroy(anim);
				continue;
			}
		}
    // Rotation runs only with more icons than m_BlinkingStartIcon; with exactly that many, a
    // single icon fills the shared slot.
    if(m_Icons.Count > m_BlinkingStartIcon) {
      m_IconTimer -= Time.deltaTime;
      if(m_IconTimer <= 0.0f) {
         m_IconTimer = m_IconTimerMax;
         // Example with five icons and the defaults: the shown index steps 2, 3, 4 and then wraps
         // to 2, one step per second.
         m_IconNow++;
         if(m_IconNow > (m_Icons.Count - 1)){
           m_IconNow = m_BlinkingStartIcon - 1;
         }
      }
      // Visibility is reapplied every frame for the shared slot only; PlaceIcons already activated
      // the fixed slots.
      for(int i=(m_BlinkingStartIcon - 1);i<m_Icons.Count;i++){
        if(i == m_IconNow){
          m_Icons[i].SetActive(true);
        }else{
          m_Icons[i].SetActive(false);
        }
      }
    } else if(m_IconNow == -1) {
      // With three icons or fewer, the first frame after a reset picks index 2 and lays out the
      // row, which makes a third icon visible.
      m_IconNow = m_BlinkingStartIcon - 1;
      PlaceIcons();
    }
  }

  /// <summary>
  /// Raises the category's count, creates its icon only if none exists yet, and plays a sound.
  /// Types outside the listed cases only play the effect-up sound and get no icon.
  /// </summary>
  public void Add(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type)
  {
    switch(type)
    {
    case Report.BTL_BUF_TYPE.BARRIER:
      m_BarrierCount++;
      if(m_InstanceBarrier==null){
        m_InstanceBarrier = Instantiate(m_PrefabBarrier) as GameObject;
        AddInstance(m_InstanceBarrier);
      }
      components.m_Properties.Sounds.m_SE_Barrier.Play();
      break;
    case Report.BTL_BUF_TYPE.GUARD:
      m_GuardCount++;
      if(m_InstanceGuard==null){
        m_InstanceGuard = Instantiate(m_PrefabGuard) as GameObject;
        AddInstance(m_InstanceGuard);
      }
      components.m_Properties.Sounds.m_SE_Barrier.Play();
      break;
    // Stun keeps no count, so a single Delete undoes any number of Adds.
    case Report.BTL_BUF_TYPE.STUN:
      if(m_InstanceStun==null){
        m_InstanceStun = Instantiate(m_PrefabStun) as GameObject;
        AddInstance(m_InstanceStun);
      }
      components.m_Properties.Sounds.m_SE_Stun.Play();
      break;
	// All ten illness variants share one counter and one icon.
	case Report.BTL_BUF_TYPE.ILLNESS:
	case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
	case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
	case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
	case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
	case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
	case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
	case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
	case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
	case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
      m_IllnessCount++;
      if(m_InstanceIllness==null){
        m_InstanceIllness = Instantiate(m_PrefabIllness) as GameObject;
        AddInstance(m_InstanceIllness);
      }
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:
    case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
    case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
    case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
      m_NotSkillCount++;
      if(m_InstanceNotSkill==null){
        m_InstanceNotSkill = Instantiate(m_PrefabNotSkill) as GameObject;
        AddInstance(m_InstanceNotSkill);
      }
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    case Report.BTL_BUF_TYPE.POISON:
    case Report.BTL_BUF_TYPE.DEADLY_POISON:
      m_PoisonCount++;
      if(m_InstancePoison==null){
        m_InstancePoison = Instantiate(m_PrefabPoison) as GameObject;
        AddInstance(m_InstancePoison);
      }
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    default:
      components.m_Properties.Sounds.m_SE_EffectUp.Play();
      break;
    }
  }

  /// <summary>
  /// Plays the same sound Add would for the type, but changes no counts or icons.
  /// </summary>
  public void In(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type)
  {
    switch(type)
    {
    case Report.BTL_BUF_TYPE.BARRIER:
      components.m_Properties.Sounds.m_SE_Barrier.Play();
      break;
    case Report.BTL_BUF_TYPE.GUARD:
      components.m_Properties.Sounds.m_SE_Barrier.Play();
      break;
    case Report.BTL_BUF_TYPE.STUN:
      components.m_Properties.Sounds.m_SE_Stun.Play();
      break;
	case Report.BTL_BUF_TYPE.ILLNESS:
	case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
	case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
	case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
	case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
	case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
	case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
	case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
	case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
	case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:
    case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
    case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
    case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    case Report.BTL_BUF_TYPE.POISON:
    case Report.BTL_BUF_TYPE.DEADLY_POISON:
      components.m_Properties.Sounds.m_SE_EffectDown.Play();
      break;
    default:
      components.m_Properties.Sounds.m_SE_EffectUp.Play();
      break;
    }
  }

  /// <summary>
  /// Lowers the category's count and removes its icon once the count reaches zero or below. The
  /// null check lets a Delete pass when there is no icon.
  /// </summary>
  public void Delete(AnimLogComponentsScript components, Report.BTL_BUF_TYPE type)
  {
    switch(type)
    {
    case Report.BTL_BUF_TYPE.BARRIER:
      m_BarrierCount--;
      if(m_BarrierCount <= 0 && m_InstanceBarrier != null){
        RemoveInstance(m_InstanceBarrier);
        m_InstanceBarrier = null;
      }
      // The barrier break effect spawns on every barrier Delete, even when other stacks keep the
      // icon. It lands in m_Anims, so isActing stays true until it finishes.
      if(m_PrefabObjBarrierBk != null){
        AddAnimInstance(Instantiate(m_PrefabObjBarrierBk) as GameObject);
      }
      components.m_Properties.Sounds.m_SE_BarrierBK.Play();
      break;
    case Report.BTL_BUF_TYPE.GUARD:
      m_GuardCount--;
      if(m_GuardCount <= 0 && m_InstanceGuard != null){
        RemoveInstance(m_InstanceGuard);
        m_InstanceGuard = null;
      }
      components.m_Properties.Sounds.m_SE_BarrierBK.Play();
      break;
    // Stun removes its icon at once and plays no sound here.
    case Report.BTL_BUF_TYPE.STUN:
      if(m_InstanceStun != null){
        RemoveInstance(m_InstanceStun);
        m_InstanceStun = null;
      }
      break;
	case Report.BTL_BUF_TYPE.ILLNESS:
	case Report.BTL_BUF_TYPE.ILLNESS_ATTACK:
	case Report.BTL_BUF_TYPE.ILLNESS_DEFENCE:
	case Report.BTL_BUF_TYPE.ILLNESS_INTELLI:
	case Report.BTL_BUF_TYPE.ILLNESS_SPEED:
	case Report.BTL_BUF_TYPE.ILLNESS_RANGE:
	case Report.BTL_BUF_TYPE.ILLNESS_BARRIER:
	case Report.BTL_BUF_TYPE.ILLNESS_GUARD:
	case Report.BTL_BUF_TYPE.ILLNESS_COUNTER:
	case Report.BTL_BUF_TYPE.ILLNESS_PURSUIT:
      m_IllnessCount--;
      if(m_IllnessCount <= 0 && m_InstanceIllness != null){
        RemoveInstance(m_InstanceIllness);
        m_InstanceIllness = null;
      }
      break;
    case Report.BTL_BUF_TYPE.NOTSKILL_ACTIVE:
    case Report.BTL_BUF_TYPE.NOTSKILL_ABILITY:
    case Report.BTL_BUF_TYPE.NOTSKILL_STARTUP:
    case Report.BTL_BUF_TYPE.NOTSKILL_PASSIVE:
      m_NotSkillCount--;
      if(m_NotSkillCount <= 0 && m_InstanceNotSkill != null){
        RemoveInstance(m_InstanceNotSkill);
        m_InstanceNotSkill = null;
      }
      break;
    case Report.BTL_BUF_TYPE.POISON:
    case Report.BTL_BUF_TYPE.DEADLY_POISON:
      m_PoisonCount--;
      if(m_PoisonCount <= 0 && m_InstancePoison != null){
        RemoveInstance(m_InstancePoison);
        m_InstancePoison = null;
      }
      break;
    // Unlisted types play the effect-up sound on removal as well, just as in Add.
    default:
      components.m_Properties.Sounds.m_SE_EffectUp.Play();
      break;
    }
  }

  /// <summary>
  /// Zeroes every counter and removes all icons. RemoveInstance returns early on null, so
  /// categories that were never shown are skipped. The fields are cleared afterwards so that later
  /// Adds create fresh icons.
  /// </summary>
  public void Act_Die()
  {
    m_BarrierCount = 0;
    m_GuardCount = 0;
    m_IllnessCount = 0;
    m_NotSkillCount = 0;
    m_PoisonCount = 0;

    RemoveInstance(m_InstanceBarrier);
    RemoveInstance(m_InstanceGuard);
    RemoveInstance(m_InstanceStun);
    RemoveInstance(m_InstanceConfusion);
    RemoveInstance(m_InstancePoison);
    RemoveInstance(m_InstanceIllness);
    RemoveInstance(m_InstanceNotSkill);
    RemoveInstance(m_InstancePoison);

    m_InstanceBarrier = null;
    m_InstanceGuard = null;
    m_InstanceStun = null;
    m_InstanceConfusion = null;
    m_InstancePoison = null;
    m_InstanceIllness = null;
    m_InstanceNotSkill = null;
    m_InstancePoison = null;
  }
}
