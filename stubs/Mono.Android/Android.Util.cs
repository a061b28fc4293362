// Stand-in for the Android platform (Mono.Android): the app's files import Android.Util but call
// nothing in it; this type only makes the namespace exist.
namespace Android.Util
{
    public static class Log
    {
    }
}
