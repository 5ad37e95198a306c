using UnityEngine;

//使用する
public class UseButtonScript : MonoBehaviour {
}
