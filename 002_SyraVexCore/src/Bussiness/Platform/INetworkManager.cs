/*
 * Platform network check; the domains throw InternetException when it returns false.
 */
namespace SyraVex.Core.Bussiness.Platform
{
    public interface INetworkManager
    {
        bool CheckNetworkConnection();
    }
}
