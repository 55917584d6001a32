// Stand-in for the device bridge: it answers as a current device (API level 24); a test may set an
// older level.
using belviren;

public class AndroidManager : Singleton<AndroidManager>
{
    public int apiLevel = 24;

    public bool IsHigherThan23()
    {
        return apiLevel > 23;
    }
}
