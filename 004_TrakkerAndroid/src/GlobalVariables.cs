/*
 * Holds the static version string MainActivity passes to each sync call.
 */
namespace TrakkerAndroid
{
    public class GlobalVariables
    {
        public GlobalVariables()
        {
        }


        public  static string VersionNumber = "2013.1.12.0";

    }
}
