/*
 * Platform hook whose single method starts a crash-reporting service.
 */
namespace SyraVex.Core.Bussiness.Platform
{
    public interface ICrashAnalitycs
    {
        void InitialiceService();
    }
}
