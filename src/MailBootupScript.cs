/*
 * Starts BGM_010 playing when this object starts.
 */
using UnityEngine;

public class MailBootupScript : MonoBehaviour
{
	private void Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
	}
}
