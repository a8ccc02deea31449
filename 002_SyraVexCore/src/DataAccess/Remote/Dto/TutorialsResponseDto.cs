/*
 * Reads the JSON "data" array into Tutorials.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class TutorialsResponseDto
	{
		[JsonProperty("data")]
		public IEnumerable<TutorialsDto> Tutorials { get; set; }
	}
}
