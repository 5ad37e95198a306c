/*
 * Stores one TextWriterScript content entry on a game object.
 */
using UnityEngine;

public class UnitEditTextWriterContentHolderScript : MonoBehaviour
{
	public TextWriterScript.Content Content;
}
