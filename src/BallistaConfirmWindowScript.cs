/*
 * Shows or hides the confirm window by moving it along z instead of deactivating it: Start records
 * the laid-out position and hides the window, and Open puts that position back.
 */
using UnityEngine;

[AddComponentMenu("")]
public class BallistaConfirmWindowScript : MonoBehaviour 
{
    protected GameObject m_OuterUI = null;
    public Vector3 m_DefPosition;

	void Restart()
	{
	}

	// Use this for initialization
	void Start ()
	{
        m_DefPosition = gameObject.transform.localPosition;

        Show(false);
	}
    
    void Show(bool isShow)
    {
        if (isShow)
        {
            gameObject.transform.localPosition = m_DefPosition;
        }
        else
        {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -100);
        }
    }
    public void Open()
    {
        Show(true);
    }
    public void Close()
    {
        Show(false);
    }
}
