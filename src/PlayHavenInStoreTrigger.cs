/*
 * Watches menu changes and turns them into store entry and exit events, calling
 * PlayHavenHelper.StoreEnter or StoreExit only when the in-store state flips.
 */
using UnityEngine;

public class PlayHavenInStoreTrigger : MonoBehaviour 
{
    public UIMenu[] storeMenus;
    public UIMenu[] ignoreChangeMenus;

    bool wasInStore;

    public void Awake()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        UIMenuManager.onUIMenuChanged += MenuChanged;
    }

    public void OnDestroy()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        UIMenuManager.onUIMenuChanged -= MenuChanged;
    }

    void MenuChanged(UIMenu newMenu, UIMenu oldMenu)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        bool inStore = IsStoreMenu(newMenu);

        if (inStore && !wasInStore)
            PlayHavenHelper.StoreEnter();
        else if (!inStore && wasInStore)
            PlayHavenHelper.StoreExit();

        // Updated after the comparison, so moving from one store menu to another fires nothing.
        wasInStore = inStore;
    }

    bool IsStoreMenu(UIMenu menu)
    {
        for (int i = 0; i < storeMenus.Length; i++)
        {
            if (UIMenuManager.GetInstance().GetUIMenuInstance(storeMenus[i]) == menu)
                return true;
        }

        // A menu in ignoreChangeMenus keeps the previous state, so moving from the store to such a
        // menu leaves wasInStore true and fires no exit. storeMenus is checked first, so a menu in
        // both lists counts as a store.
        for (int i = 0; i < ignoreChangeMenus.Length; i++)
        {
            if (UIMenuManager.GetInstance().GetUIMenuInstance(ignoreChangeMenus[i]) == menu)
                return wasInStore;
        }

        return false;
    }
}
