/*
 * Shows a confirmation dialog built from the GenericWindow prefab for one MessageType and runs the
 * caller's OK or cancel action. OpenWindow pushes a back-key layer and registers TapCancel, so the
 * back key acts like cancel. Both tap handlers undo that registration, run their action and
 * destroy this object, which takes the child window with it. The dialog's text and button layout
 * come from a static table keyed by type.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class MailMessageWindowScript : MonoBehaviour
{
	public enum MessageType
	{
		Send = 0,
		SendCancel = 1,
		Delete = 2,
		Read = 3,
		Protect = 4,
		AddressAdd = 5,
		AddressBook = 6,
		AddressList = 7,
		AddressLength = 8,
		SubjectLength = 9
	}

	private class MessageData
	{
		public MessageType Type { get; private set; }

		public ushort MlSymbol { get; private set; }

		public GenericWindow.WINDOW_BUTTON_TYPE ButtonType { get; private set; }

		public MessageData(MessageType type, ushort mlSymbol, GenericWindow.WINDOW_BUTTON_TYPE buttonType)
		{
			Type = type;
			MlSymbol = mlSymbol;
			ButtonType = buttonType;
		}
	}

	private Action m_OkAction;

	private Action m_CancelAction;

	/// <summary>
	/// Holds one entry per MessageType value, giving the MLTable symbol for the window text and
	/// whether the window shows OK only or OK and Cancel.
	/// </summary>
	private static readonly MessageData[] r_MessageData = new MessageData[10]
	{
		new MessageData(MessageType.Send, 265, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL),
		new MessageData(MessageType.SendCancel, 266, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL),
		new MessageData(MessageType.Delete, 264, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL),
		new MessageData(MessageType.Read, 263, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL),
		new MessageData(MessageType.Protect, 341, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK),
		new MessageData(MessageType.AddressAdd, 349, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL),
		new MessageData(MessageType.AddressBook, 336, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK),
		new MessageData(MessageType.AddressList, 339, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK),
		new MessageData(MessageType.AddressLength, 353, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK),
		new MessageData(MessageType.SubjectLength, 352, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK)
	};

	public void OpenWindow(MessageType messageType, Action okAction, Action cancelAction)
	{
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapCancel);
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		// Every defined enum value has exactly one entry, so Find returns a row here. A new
		// MessageType needs a row too, or instantiateWindow receives null.
		MessageData messageData = Array.Find(r_MessageData, (MessageData m) => m.Type == messageType);
		instantiateWindow(messageData);
	}

	private void CloseWindow()
	{
		Object.Destroy(base.gameObject);
	}

	private void instantiateWindow(MessageData messageData)
	{
		Object original = ResourceManager.Load("Window/GenericWindow");
		GameObject gameObject = Object.Instantiate(original) as GameObject;
		// Parenting the window to this object means CloseWindow's Destroy removes the window as
		// well.
		gameObject.transform.parent = base.transform;
		gameObject.transform.position = base.transform.position;
		GenericWindow component = gameObject.GetComponent<GenericWindow>();
		component.m_WindowSize = new Vector2(644f, 385f);
		component.m_IsBgPlate = true;
		component.m_ButtonType = messageData.ButtonType;
		component.m_IsCloseButton = false;
		component.m_Text = MLTable.GetString(messageData.MlSymbol);
		// The buttons invoke handlers by method name, so renaming TapCancel or TapOK means
		// updating these strings.
		UIButton component2 = gameObject.transform.FindChild("CancelButton").GetComponent<UIButton>();
		component2.scriptWithMethodToInvoke = this;
		component2.methodToInvoke = "TapCancel";
		UIButton component3 = gameObject.transform.FindChild("OkButton").GetComponent<UIButton>();
		component3.scriptWithMethodToInvoke = this;
		component3.methodToInvoke = "TapOK";
		SimpleSpriteSystemFont component4 = gameObject.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		component4.m_TextAreaSize = new Vector2(512f, 256f);
	}

	private void TapOK()
	{
		// Unregisters and then pops, the reverse of the push-then-register order in OpenWindow.
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		if (m_OkAction != null)
		{
			// The action runs before Destroy is requested, and Unity defers destruction to the end
			// of the frame, so the action can still use this component.
			m_OkAction();
		}
		CloseWindow();
	}

	private void TapCancel()
	{
		QuitManager.UnregisterBackDelegate(TapCancel);
		QuitManager.PopBackDelegate();
		if (m_CancelAction != null)
		{
			m_CancelAction();
		}
		CloseWindow();
	}
}
