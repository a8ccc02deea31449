/*
 * Reads the server root once from SYRAVEX_API_URL or falls back to a default; repositories append
 * their endpoints directly, so the root needs a trailing slash.
 */
namespace SyraVex.Core.DataAccess.Remote
{
    public static class ConstantsServices
    {
        public static readonly string BaseUrl = System.Environment.GetEnvironmentVariable("SYRAVEX_API_URL") ?? "https://inventory-api.example/";
        public static readonly string LoginEndpoint = BaseUrl + "api/bulkuser/token";
    }
}
