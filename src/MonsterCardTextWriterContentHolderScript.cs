/*
 * Keeps the TextWriter content bound to an object by SetupGameObject.
 */
using UnityEngine;

public class MonsterCardTextWriterContentHolderScript : MonoBehaviour {

    public TextWriterScript.Content Content = null;
}
