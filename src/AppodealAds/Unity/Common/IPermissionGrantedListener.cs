/*
 * Defines two callbacks that each receive an int result for a permission request.
 */
namespace AppodealAds.Unity.Common
{
    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);

        void accessCoarseLocationResponse(int result);
    }
}
