// Stand-in for the Android runtime (Mono.Android): the app's generated resource ids call this;
// off a phone there are no resource ids to update.
namespace Android.Runtime;

public static class ResourceIdManager
{
    public static void UpdateIdValues()
    {
    }
}
