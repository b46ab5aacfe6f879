/// <summary>
/// Static Init that AdManager calls after ad setup whenever the reviewing flag ends up false.
/// </summary>
public static class CARewardHelper
{
    public static void Init()
    {

    }
}
