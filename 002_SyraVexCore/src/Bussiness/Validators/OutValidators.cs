/*
 * Flags out quantities above 100: 100 gives false and 101 gives true.
 */
namespace SyraVex.Core.Bussiness.Validators
{
	public static class OutValidators
	{
		const int quantityMaxValue = 100;

		public static bool ValidateMaxQuantity(int quantity)
		{
			return quantity > quantityMaxValue;
		}
	}
}
