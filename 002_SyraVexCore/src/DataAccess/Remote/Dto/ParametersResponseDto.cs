/*
 * Top-level parameters response whose Data holds products, stores and settings.
 */
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class ParametersResponseDto
    {
        public DataParametersDto Data { get; set; }
    }
}
