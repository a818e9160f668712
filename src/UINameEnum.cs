/// <summary>
/// Names each panel; UIManager loads it from the Resources path UI/ followed by this name.
/// </summary>
public enum UINameEnum
{
    None,
    BackgroundPanel,
    SignPanel,
    RankingsPanel,
    SkinPanel,
    HelpPanel,
    SettingPanel,
    CameraMask,
    LoadingPanel
}
