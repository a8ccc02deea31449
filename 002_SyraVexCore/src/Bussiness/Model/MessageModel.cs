/*
 * One message with title, body, an Active flag, and a string Id and dates.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class MessageModel
    {
        public string Id { get; set; }

        public string DateCreated { get; set; }

        public string DateModified { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        public bool Active { get; set; }
    }
}
