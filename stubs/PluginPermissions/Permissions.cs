// Stand-in for Plugin.Permissions (Plugin.Permissions for Xamarin): PermissionsImplementation.Current and
// OnRequestPermissionsResult, to which an activity hands Android's answer to a permission request. The
// plug-in uses the answer to finish a request it made itself (RequestPermissionsAsync); this app asks
// only through ActivityCompat.RequestPermissions, which the Android stand-in answers as the host program
// decides (Android.StandIn.Host.PermissionAnswer), so no request of the plug-in is ever waiting here.
using Android.Content.PM;

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        /// <summary>Android's answer to a permission request: finishes the plug-in's own request, none here.</summary>
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }
    }
}
