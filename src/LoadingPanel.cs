using UnityEngine.SceneManagement;

/// <summary>
/// Shown while a game scene loads: loads the scene named by the parameter given to UIManager.ShowUI.
/// </summary>
public class LoadingPanel : UIBase
{
    public override void Show(bool isResident, ShowCB showCB)
    {
        base.Show(isResident, showCB);
        SceneManager.LoadScene((string)m_param);
    }

    public override void Initialize()
    {
    }

    public override void RegistEvent()
    {
    }

    public override void UnInitialize()
    {
    }

    public override void UnRegistEvent()
    {
    }
}
