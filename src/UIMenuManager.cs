using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the stack of menus on screen. Each menu prefab gets one live copy, made on first use.
/// </summary>
public class UIMenuManager : Singleton<UIMenuManager>
{
	/// <summary>
	/// Push keeps the current menu under the new one; Pop takes it off first.
	/// </summary>
	public enum StackOptions
	{
		Push,
		Pop
	}

	public static event Action<UIMenu, UIMenu> onUIMenuChanged;

	public UIMenu[] menus;

	Dictionary<UIMenu, UIMenu> instances = new Dictionary<UIMenu, UIMenu>();
	List<UIMenu> stack = new List<UIMenu>();

	public UIMenu CurrentMenu
	{
		get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
	}

	public UIMenu GetUIMenuInstance(UIMenu menu)
	{
		UIMenu instance;
		if (!instances.TryGetValue(menu, out instance))
		{
			instance = ((GameObject)Instantiate(menu.gameObject)).GetComponent<UIMenu>();
			instance.transform.parent = transform;
			instance.gameObject.SetActive(false);
			instances[menu] = instance;
		}
		return instance;
	}

	public UIMenu PushMenu(UIMenu menu, StackOptions options)
	{
		UIMenu oldMenu = CurrentMenu;
		if (options == StackOptions.Pop && oldMenu != null)
		{
			stack.Remove(oldMenu);
			oldMenu.gameObject.SetActive(false);
		}
		UIMenu newMenu = GetUIMenuInstance(menu);
		stack.Remove(newMenu);
		stack.Add(newMenu);
		newMenu.gameObject.SetActive(true);
		if (onUIMenuChanged != null)
			onUIMenuChanged(newMenu, oldMenu);
		return newMenu;
	}

	public void PopMenu()
	{
		UIMenu oldMenu = CurrentMenu;
		if (oldMenu == null)
			return;
		stack.Remove(oldMenu);
		oldMenu.gameObject.SetActive(false);
		if (onUIMenuChanged != null)
			onUIMenuChanged(CurrentMenu, oldMenu);
	}
}
