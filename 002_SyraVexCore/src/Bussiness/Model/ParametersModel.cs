/*
 * Outer wrapper whose Data carries the DataParametersModel bundle.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class ParametersModel
    {
        public DataParametersModel Data { get; set; }
    }
}
