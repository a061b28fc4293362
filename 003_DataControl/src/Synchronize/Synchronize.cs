/*
 * An internal class holding one private string field and an empty constructor.
 */
namespace DataControl.Synchronize
{
    class Synchronize
    {
        private string c_strCompanyGUID = "0010000008_2/2/2005620030002";
        #region contructor

        public Synchronize()
        {
        }

        #endregion


    }
}
