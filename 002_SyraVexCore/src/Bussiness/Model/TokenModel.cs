/*
 * Login result: the access token, its type and the list of roles granted.
 */
using System.Collections.Generic;
using System.Net.Http.Headers;

namespace SyraVex.Core.Bussiness.Model
{
    public class TokenModel
    {
        public string AccessToken { get; set; }

        public string TokenType { get; set; }

        public List<string> Role { get; set; }
    }
}
