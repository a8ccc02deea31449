/*
 * Two ways a record can be entered; Manual is 0 and the other is 1.
 */
namespace SyraVex.Core.Bussiness.Enumerations
{
    public enum KindOfMethodRecord
    {
        Manual,
        MachineAssistedSearchExactTerm
    }
}
