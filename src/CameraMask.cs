/// <summary>
/// Covers the screen before a scene change and runs its show callback once shown.
/// </summary>
public class CameraMask : UIBase
{
    public override void Show(bool isResident, ShowCB showCB)
    {
        base.Show(isResident, showCB);
        ShowCB callback = m_showCB;
        m_showCB = null;
        if (callback != null)
        {
            callback();
        }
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
