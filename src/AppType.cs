/// <summary>
/// Two-valued enum selecting the app build variant, numbered from zero.
/// </summary>
public enum AppType
{
    GooglePlay_iOsFree = 0,
    Amazon_iOsFull = 1
}
