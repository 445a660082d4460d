/*
 * Declares a device controller class with only an empty parameterless constructor and no other
 * members.
 */
using QuareLia.DataManager;
using QuareLia.ConnectionManager;
using QuareLia;

namespace AMProAppLuncherController
{
    public class GARMETRADeviceController
    {

        #region Constructors

        public GARMETRADeviceController()
        {
        }
        #endregion

        #region Methods

        #endregion


    }
}
