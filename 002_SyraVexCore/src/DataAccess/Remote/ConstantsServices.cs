namespace SyraVex.Core.DataAccess.Remote
{
    public static class ConstantsServices
    {
        public static readonly string BaseUrl = "https://inventory-api.example/";
        public static readonly string LoginEndpoint = BaseUrl + "api/bulkuser/token";
    }
}
