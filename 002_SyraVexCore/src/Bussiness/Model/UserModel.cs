/*
 * Session data for a signed-in user: store number, email, token type and access token, password,
 * roles, and the time of the last synchronization.
 */
using System;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class UserModel
    {
        public string StoreNumber { get; set; }

        public string Email { get; set; }

        public string TokenType { get; set; }

        public string AccessToken { get; set; }

        public string Password { get; set; }

        public List<string> Role { get; set; }

        public DateTime LastSync { get; set; }
    }
}
