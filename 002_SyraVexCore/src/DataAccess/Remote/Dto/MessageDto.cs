/*
 * One remote message with a title, a body and an Active flag. Its id and dates are strings.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
	public class MessageDto
	{
        public string Id { get; set; }
        public string DateCreated { get; set; }
        public string DateModified { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public bool Active { get; set; }
	}
}
