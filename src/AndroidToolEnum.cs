/// <summary>
/// Rewarded-video slots: the number is the argument sent to the Android side and returned in
/// AdSuccessCallBack.
/// </summary>
public enum AndroidToolEnum
{
    None,
    VideoClick
}
