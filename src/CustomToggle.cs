using UnityEngine;

/// <summary>
/// Highlights a tab icon by switching its sprite between the selected and the normal one.
/// </summary>
public class CustomToggle : MonoBehaviour
{
    public string normalSprite;
    public string selectedSprite;

    public void SetActivity()
    {
        GetComponent<UISprite>().spriteName = selectedSprite;
    }

    public void SetNotActivity()
    {
        GetComponent<UISprite>().spriteName = normalSprite;
    }
}
