/*
 * Checks login form input and reads claims from a JSON Web Token. DecodeToken turns the token's
 * middle, payload part from base64url into text, and the claim readers split that text on commas
 * and colons into a flat dictionary instead of parsing JSON.
 */
using System;
using System.Linq;
using System.Text;
using SyraVex.Core.Resources;

namespace SyraVex.Core.Bussiness.Validators
{
    public static class LoginValidators
    {
        public  static readonly  int threeNumber = 3;

        public  static readonly  int fourNumber = 4;

        /// <summary>
        /// An empty string means the input is accepted; an unticked check also fails.
        /// </summary>
        public static string IsNullOrEmpty(string userName, string password, bool check)
        {
            string message = string.Empty;

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || !check)
            {
                message = GeneralStrings.EmptyMessage;
            }

            return message;
        }

        public static string GetUsernameByToken(string base64EncodedData)
        {
            var info = DecodeToken(base64EncodedData).Split(new [] {','}, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split(':')).Where(split => split.Length > 1).ToDictionary(split => split[0], split => split[1]);

            // Keys and values keep their JSON quotes, so the key is matched with its quotes, and
            // each quote in the value turns into a space, so a quoted ana comes back as " ana ".
            return info.FirstOrDefault(x => x.Key == "\"name\"").Value.Replace('"', ' ');
        }

        public static string GetRoleByToken(string base64EncodedData)
        {
            var info = DecodeToken(base64EncodedData).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split(':')).Where(split => split.Length > 1).ToDictionary(split => split[0], split => split[1]);

            // A missing role key yields the default pair, whose null Key makes the method return
            // an empty string.
            var roleToken = info.FirstOrDefault(x => x.Key == "\"role\"");

            return roleToken.Key == null ? "" : roleToken.Value.Replace('"',' ');
        }

        private static string DecodeToken(string base64EncodedData)
        {
            string encodedToken = base64EncodedData.Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Pads the length up to a multiple of four: length times 3 mod 4 adds 2 to a length of
            // 10, 1 to 11 and 0 to 12.
            encodedToken = encodedToken.PadRight(encodedToken.Length + ((encodedToken.Length * threeNumber) % fourNumber), '=');

            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedToken));
        }
    }
}
