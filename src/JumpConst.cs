/// <summary>
/// Holds two constant string keys, shared by name across the game.
/// </summary>
public static class JumpConst
{
    public const string Ad_main_video = "main_video";
    public const string Umeng_video = "count_video";
}
