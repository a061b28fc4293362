// Stand-in for the Android platform (Mono.Android): Android.OS.Bundle, the saved state handed to
// OnCreate (always null here: nothing is saved or restored).
// Android.OS.Environment is left out on purpose: the app calls System.Environment.Exit.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
