using UnityEngine;

/// <summary>
/// The menu that Audio holds; nothing calls it yet.
/// </summary>
public class MainMenu : MonoBehaviour
{
}
