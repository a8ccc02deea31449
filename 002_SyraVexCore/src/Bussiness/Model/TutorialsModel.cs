/*
 * One tutorial entry with title, path, Active flag, and a string Id and dates.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class TutorialsModel
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Path { get; set; }

        public string DateCreated { get; set; }

        public string DateModified { get; set; }

        public bool Active { get; set; }
    }
}
