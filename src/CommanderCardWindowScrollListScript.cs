/*
 * Creates a slider from m_SliderPrefab under this object and hands it the sibling UIScrollList
 * plus a ratio, which the slider script uses to scale its knob width.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CommanderCardWindowScrollListScript : MonoBehaviour
{
	public GameObject	m_SliderPrefab;

	public CommanderCardWindowScrollListScript()
	{
	}

	public void InstantiateSlider(float ratio)
	{
		GameObject prefab = Instantiate(m_SliderPrefab) as GameObject;
		CommanderCardWindowSliderScript script = prefab.GetComponent<CommanderCardWindowSliderScript>();

		prefab.transform.parent = this.transform;

		UIScrollList list = this.GetComponent<UIScrollList>();
		script.CreateSlider(list, ratio);
	}
}
