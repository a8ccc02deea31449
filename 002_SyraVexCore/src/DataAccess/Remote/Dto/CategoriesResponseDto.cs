/*
 * Wrapper that reads the JSON "data" array into Categories.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class CategoriesResponseDto
	{
		[JsonProperty("data")]
		public IEnumerable<CategoryDto> Categories { get; set; }
	}
}
