/*
 * Keeps a card's active flag and sets the child color setter's mode to the inverse flag, so every
 * change of Active is shown at once. SetActive also switches the GameObject itself on, whatever
 * flag it is given, before setting Active.
 */
using UnityEngine;

public class UnitEditCardStateScript : MonoBehaviour {

  public bool Active {
    set {
      m_Active = value;
      UpdateState();
    }
    get {
      return m_Active;
    }
  }
  private bool m_Active = true;

  public void UpdateState() {
    // A CardColorSetterScript must exist on this object or a child.
    CardColorSetterScript colorSetter = transform.GetComponentInChildren<CardColorSetterScript>();
    colorSetter.SetColorMode(!m_Active);
  }
  public static void SetActive(GameObject gameObject, bool active) {
    gameObject.SetActive(true);
    UnitEditCardStateScript stateScript = gameObject.GetComponent<UnitEditCardStateScript>();
    stateScript.Active = active;
  }
}
