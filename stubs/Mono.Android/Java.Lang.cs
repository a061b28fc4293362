// Stand-in for the Android platform (Mono.Android): Java.Lang.Object, the base of the platform's
// objects. App classes derive from it so they can be kept in View.Tag.
namespace Java.Lang
{
    public class Object
    {
    }
}
