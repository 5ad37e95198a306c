/*
 * Holds the text columns for one line of the report detail.
 */
using UnityEngine;

 

// レポート詳細の１行専用

public class ReportScrollLineTextScript : MonoBehaviour {

	public SpriteText[] Cols;

}
