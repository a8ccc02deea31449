/*
 * Login token response. JsonProperty maps the snake_case access_token and token_type fields, and
 * the role array, onto these properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class TokenResponseDto
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }
        [JsonProperty("token_type")]
		public string TokenType { get; set; }
        [JsonProperty("role")]
        public List<string> Role { get; set; }
	}
}
