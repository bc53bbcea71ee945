using UnityEngine;

/// <summary>
/// A menu screen. UIMenuManager shows one live copy of each menu prefab.
/// </summary>
public class UIMenu : MonoBehaviour
{
}
