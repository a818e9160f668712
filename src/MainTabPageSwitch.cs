using UnityEngine;

/// <summary>
/// Slides the next tab page in to the centre from one side and the last page out to the other.
/// </summary>
public class MainTabPageSwitch
{
    private Vector3 m_leftPos;
    private Vector3 m_rightPos;

    public MainTabPageSwitch(Vector3 leftPos, Vector3 rightPos)
    {
        m_leftPos = leftPos;
        m_rightPos = rightPos;
    }

    /// <summary>
    /// When the last tab is left of the next one, the next page comes from the right and the last leaves to the
    /// left; otherwise the other way round. None or the same page slides nothing out.
    /// </summary>
    public void SwitchPage(UINameEnum last, UINameEnum next, float duration, bool lastIsLeft)
    {
        UIManager manager = MonoSingleton<UIManager>.GetInstance;
        GameObject lastPage = manager.GetUI(last);
        if (last != next && lastPage != null && lastPage.activeSelf)
        {
            Slide(lastPage, lastIsLeft ? m_leftPos : m_rightPos, duration);
        }
        GameObject nextPage = manager.ShowUI(next, true);
        nextPage.transform.localPosition = lastIsLeft ? m_rightPos : m_leftPos;
        Slide(nextPage, Vector3.zero, duration);
    }

    private void Slide(GameObject page, Vector3 to, float duration)
    {
        TweenPosition tween = page.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = page.AddComponent<TweenPosition>();
        }
        tween.from = page.transform.localPosition;
        tween.to = to;
        tween.duration = duration;
        tween.enabled = true;
        tween.ResetToBeginning();
    }
}
