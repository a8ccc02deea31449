/*
 * Platform hook that places a phone call to the given number.
 */
namespace SyraVex.Core.Bussiness.Platform
{
    public interface IPhoneService
    {
        void MakeCall(string phoneNumber);
    }
}
