/*
 * One tutorial entry with a title, a Path to its content, an Active flag, and a string id and
 * string dates.
 */
using Newtonsoft.Json;

namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class TutorialsDto
	{
        public string Id { get; set; }
        public string Title { get; set; }
        public string Path { get; set; }
        public string DateCreated { get; set; }
        public string DateModified { get; set; }
        public bool Active { get; set; }
	}
}
