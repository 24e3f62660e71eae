/// <summary>
/// Build indices of the scenes loaded through UILoding.LoadTestSence.
/// </summary>
public enum SceNameList
{
    MainScene = 1
}
