/*
 * Carries a token type and a token value as a pair.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class AuthorizationHeader
    {
        public string TokenType { get; set; }
        public string Token { get; set; }
    }
}
