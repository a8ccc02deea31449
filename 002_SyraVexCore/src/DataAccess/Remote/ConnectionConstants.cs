/*
 * Fixed OAuth-style form values that LoginRepositoryRemote posts along with the user name and
 * password when it asks for a token.
 */
namespace SyraVex.Core.DataAccess.Remote
{
    public static class ConnectionConstants
    {
        public static readonly string GrantType = "password";
        public static readonly string Scope = "openid YOUR_CLIENT_ID  offline_access";
        public static readonly string ClientId = "YOUR_CLIENT_ID";
        public static readonly string ResponseType= "token id_token";
    }
}
