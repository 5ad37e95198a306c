/*
 * Builds the mail scene. Awake adds the background, menu bar and mailbox objects to the scene
 * root, and Start loads the address book and the inbox from the server. The screen is set black
 * first and fades in only when the inbox arrives; failed requests are ignored, so the screen then
 * stays black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MailApplicationScript : MonoBehaviour
{
	private							MailBoxScript					m_MailBox;

	private void Awake()
	{
		SceneManager.AppendSceneRoot(loadInstantiate("SIM/Mail/MailBackgroundPrefab"));
		SceneManager.AppendSceneRoot(loadInstantiate("SIM/Mail/MailMenuBarPrefab"));
		var mailBoxGo = loadInstantiate("SIM/Mail/MailBoxPrefab");
		SceneManager.AppendSceneRoot(mailBoxGo);
		m_MailBox = mailBoxGo.GetComponent<MailBoxScript>();
	}

	private IEnumerator Start()
	{
		FadeManager.SetBlack();
		yield return StartCoroutine(MailNetwork.WaitDebugConnectCoroutine());

		// Each request starts one frame after the previous step, and both success callbacks pass
		// their parsed data to m_MailBox.
		setupAddressBook();
		yield return null;

		setupMailInBox();
		yield return null;
	}

	private static GameObject loadInstantiate(string resourceName)
	{
		var resource = ResourceManager.Load(resourceName);
		return Instantiate(resource) as GameObject;
	}

	private void setupAddressBook()
	{
		System.Action<Dictionary<string, object>> finish = dict =>
		{
			var addressBook = new MailParser.AddressBook(dict);
			m_MailBox.SetAddressBook(addressBook);
		};
		System.Action<Dictionary<string, object>> failure = dict =>
		{
			// 失敗の場合何もしない
		};
		ServerWebRequest.ErrorDelegate onConnectFailure = (type, isFatal) =>
		{
			// 通信失敗の場合何もしない
		};

		new MailUpdater.MailAddressBook(onConnectFailure, finish, failure);
	}

	private void setupMailInBox()
	{
		System.Action<Dictionary<string, object>> finish = dict =>
		{
			var mailInBox = new MailParser.MailInBox(dict);
			m_MailBox.SetMail(mailInBox);
			FadeManager.BlackIn();
		};
		System.Action<Dictionary<string, object>> failure = dict =>
		{
			// 失敗の場合何もしない
		};
		ServerWebRequest.ErrorDelegate onConnectFailure = (type, isFatal) =>
		{
			// 通信失敗の場合何もしない
		};

		new MailUpdater.MailInBox(onConnectFailure, finish, failure);
	}
}
