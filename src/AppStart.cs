using UnityEngine;

/// <summary>
/// The start: sits in the first scene and opens the main menu.
/// </summary>
public class AppStart : MonoBehaviour
{
    /// <summary>
    /// The game's key in the goods store and the sign-in.
    /// </summary>
    public static string tdqq = "tdqq";
    public static bool isOpenSkd = true;

    void Start()
    {
        MonoSingleton<UIManager>.GetInstance.ShowUI(UINameEnum.BackgroundPanel, true);
    }
}
