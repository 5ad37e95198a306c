/*
 * Single digit wheel on a scroll list, which tracks the selected index and shows the up and down
 * arrows. The digit objects are added in reverse in Awake. SetCurrentNumber scrolls to an index,
 * and OnChangeCurrentNumber reads the index of the item nearest the centre.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ActUI/NumberSelectObject")]
public class ActUINumberSelectObject : MonoBehaviour {
	
	public GameObject		objectScrollArrowU;
	public GameObject		objectScrollArrowD;
	public GameObject[]		objectNumber;
	public ShopUIScrollList			objectScrollList;
	
	protected int			numCurrentIndex;
	
	// 開始
	private void Awake(){
		// Added last to first, so list index 0 holds the last element of objectNumber.
		for(int i=objectNumber.Length-1; i>=0; i--){
			objectScrollList.AddItem(objectNumber[i]);
		}
	}
	
	private void CheckActiveScrollArrow()
	{
		// The down arrow is hidden at the last index, and the up arrow at index 0.
		objectScrollArrowD.SetActive(numCurrentIndex != (objectScrollList.Count-1));
		objectScrollArrowU.SetActive(numCurrentIndex != 0);
	}
	
	// ラベル切り替え
	private void OnChangeCurrentNumber(){
		IUIListObject	work_list = objectScrollList.GetNearestItem();
		if(work_list != null){
			numCurrentIndex = work_list.Index;
			// 表示/非表示
			CheckActiveScrollArrow();
		}
	}
	
	public void SetCurrentNumber(int _num_index){
		if(objectScrollList.Count > 1){
			numCurrentIndex = _num_index;
			// Lists with one item or fewer ignore the call, so the stored index keeps its old
			// value.
			objectScrollList.ScrollToItem(numCurrentIndex, 0.01f);
			
			// 表示/非表示
			CheckActiveScrollArrow();	
		}
	}
	
	public int GetCurrentNumber(){
		return numCurrentIndex;
	}
}
