/*
 * On start, loads a fixed info page into the web view, sets an empty load callback and shows the
 * view.
 */
using UnityEngine;

public class WebTest : MonoBehaviour
{
    public WebViewObject m_webView;

    private void loadDelegate(string message){
		
	}

	// Use this for initialization
	void Start ()
	{
		m_webView.LoadURL("http://game-info.example/jp/info/");
		m_webView.SetLoadDelegate(loadDelegate);
		m_webView.Show();
	}

	void Update ()
	{
	}
}
