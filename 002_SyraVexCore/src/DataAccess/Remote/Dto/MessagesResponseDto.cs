/*
 * Reads the JSON "data" array into Messages.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class MessagesResponseDto
	{
		[JsonProperty("data")]
		public IEnumerable<MessageDto> Messages { get; set; }
	}
}
