/*
 * Four kinds of register, numbered 0 to 3 in the declared order.
 */
namespace SyraVex.Core.Bussiness.Enumerations
{
    public enum RegisterType
    {
        Inventory,
        Out,
        Audits,
        Update
    }
}
