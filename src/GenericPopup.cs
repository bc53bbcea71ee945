using System;
using UnityEngine;

/// <summary>
/// A popup menu with a message and up to two buttons. A button dismisses the popup, then runs its
/// action.
/// </summary>
public class GenericPopup : UIMenu
{
	public TextMesh messageText;
	public TextMesh button1Text;
	public TextMesh button2Text;

	Action button1Action;
	Action button2Action;

	public bool Dismissed { get; private set; }

	public static GenericPopup GetInstance(UIMenuManager.StackOptions options)
	{
		return GetInstance("GenericPopup", options);
	}

	public static GenericPopup GetInstance(string name, UIMenuManager.StackOptions options)
	{
		UIMenuManager manager = UIMenuManager.GetInstance();
		foreach (UIMenu menu in manager.menus)
		{
			if (menu.name == name)
				return (GenericPopup)manager.PushMenu(menu, options);
		}
		return null;
	}

	public void Show(string message, string button1, Action action1, string button2, Action action2, bool closeButton, bool loading)
	{
		messageText.text = message;
		button1Text.text = button1;
		button2Text.text = button2;
		button1Action = action1;
		button2Action = action2;
		Dismissed = false;
	}

	/// <summary>
	/// The game ships one language, so the text is shown as it is.
	/// </summary>
	public void ShowPopupAndTranslate(string message, string button1, Action action1, string button2, Action action2, bool closeButton, bool loading)
	{
		Show(message, button1, action1, button2, action2, closeButton, loading);
	}

	public void Dismiss()
	{
		Dismissed = true;
		if (UIMenuManager.GetInstance().CurrentMenu == this)
			UIMenuManager.GetInstance().PopMenu();
	}

	public void OnButton1()
	{
		Dismiss();
		if (button1Action != null)
			button1Action();
	}

	public void OnButton2()
	{
		Dismiss();
		if (button2Action != null)
			button2Action();
	}
}
