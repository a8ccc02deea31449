/*
 * Distinct integer keys for the inventory, out and audit record kinds.
 */
namespace SyraVex.Core.Bussiness.Constants
{
    public static class SyncronizationConstants
    {
        public const int KeyInventoryRecord = 1;
        public const int KeyOutRecord = 2;
        public const int KeyAuditRecord = 3;
    }
}
