/*
 * Base for synchronization records, giving each one a string Id.
 */
namespace SyraVex.Core.DataAccess.Syncronization.Models
{
    public class SyncronizationModel
    {
        public string Id { get; set; }
    }
}
