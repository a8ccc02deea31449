/*
 * One document entry with a name, a Url and a numeric TypeFile, plus a string id and string dates.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class DocumentDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public int TypeFile { get; set; }
        public string DateCreated { get; set; }
        public string DateModified { get; set; }
       
    }
}
