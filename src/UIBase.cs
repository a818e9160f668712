using UnityEngine;

public delegate void ShowCB();

/// <summary>
/// Base of every panel that UIManager shows: Awake finds the panel's objects, then registers its events.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    protected ShowCB m_showCB;
    /// <summary>
    /// The optional parameter that UIManager.ShowUI hands to the panel.
    /// </summary>
    internal object m_param;

    public virtual void Awake()
    {
        Initialize();
        RegistEvent();
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// Keeps the callback for the panel to run and activates the panel.
    /// </summary>
    public virtual void Show(bool isResident, ShowCB showCB)
    {
        m_showCB = showCB;
        gameObject.SetActive(true);
    }

    public abstract void Initialize();
    public abstract void RegistEvent();
    public abstract void UnInitialize();
    public abstract void UnRegistEvent();
}
