/*
 * Platform hook that reports, as a single yes or no, whether permissions are granted.
 */
namespace SyraVex.Core.Bussiness.Platform
{
    public interface IPermissionsManager
    {
        bool HasPermissions();
    }
}
