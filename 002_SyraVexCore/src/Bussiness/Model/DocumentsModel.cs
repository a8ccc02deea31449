/*
 * One downloadable document entry: string Id, name, URL, numeric file type, and creation and
 * modification dates as strings.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class DocumentsModel
    {
        public string Id { get; set; } 

        public string Name { get; set; }

        public string Url { get; set; }

        public int TypeFile { get; set; }

        public string DateCreated { get; set; }

        public string DateModified { get; set; }
    }
}
