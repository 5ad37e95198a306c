/*
 * Component that keeps a TextWriterScript.Content on a GameObject.
 */
using UnityEngine;

public class MailTextWriterContentHolderScript : MonoBehaviour {
    public TextWriterScript.Content Content;
}
