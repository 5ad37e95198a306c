/*
 * Each frame, finds the JobSelectUIScrollList on the grandparent and compares this panel's job
 * with that of the nearest list item. The matching panel is drawn at full scale, z -0.5 and white,
 * and every other panel at half scale, z 0 and grey. The tint goes to the first child
 * PackedSprite; with no list or no nearest item, nothing changes.
 */
using UnityEngine;

[AddComponentMenu("")]
public class JobSelectPanelScript : MonoBehaviour
{
	public string act_job_name;		////ジョブにアタッチされているアニメーションの名前。ActDef.csを参照
	public int job;
	protected JobSelectPanelScript CurrentSelect;	// 現在表示されているアイテム
	void Update()
	{
		Color col = Color.white;

		GameObject parent = transform.parent.gameObject.transform.parent.gameObject;
		JobSelectUIScrollList job_scroll = parent.GetComponent<JobSelectUIScrollList>();

		if (job_scroll == null)
		{
			return;
		}

		IUIListObject nearitem = job_scroll.GetNearestItem();
		if (nearitem == null) {
			return;
		}
		CurrentSelect = nearitem.gameObject.GetComponent<JobSelectPanelScript>();

		if (CurrentSelect)
		{
			if (job == CurrentSelect.job)
			{
				transform.localScale = new Vector3(1f, 1f, 0);
				Vector3 pos = transform.localPosition;
				pos.z = -0.5f;
				transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
				col = Color.white;
			}
			else
			{
				transform.localScale = new Vector3(0.5f, 0.5f, 0);
				Vector3 pos = transform.localPosition;
				pos.z = 0f;
				transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
				col = Color.grey;
			}
		}
		PackedSprite picture = GetComponentInChildren<PackedSprite>();
		if (picture)
		{
			picture.Color = col;
		}
	}
}
