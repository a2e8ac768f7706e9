/*
 * Collects gameplay balance values as static readonly fields: starting coin and item counts,
 * per-item rates, coin pack rates with their string identifiers, and advertising settings. Nothing
 * here is computed beyond two derived values, so other code reads these fields directly.
 */
namespace TelteRen.Balance
{
	class ABalance
	{
		public static readonly bool premium = false;
		public static readonly bool mobileStore = false;

		public static readonly int defaultCoins = 500;

		public static readonly int defaultStepUndo = 2;
		public static readonly int defaultStone = 1;
		public static readonly int defaultSeeds = 1;
		public static readonly int defaultFindMove = 5;

		public static readonly int rateStepUndo = 5;
		public static readonly int rateStone = 10;
		public static readonly int rateSeeds = 20;
		public static readonly int rateFindMove = 30;

		public static readonly int rateCoinsPack1 = 10;
		public static readonly int rateCoinsPack2 = 50;
		public static readonly int rateCoinsPack3 = 200;

		public static readonly string coinsPack1 = "coins_pack_1";
		public static readonly string coinsPack2 = "coins_pack_2";
		public static readonly string coinsPack3 = "coins_pack_3";

		public static readonly int ads_count = 50;
		/// <summary>
		/// Takes the value of rateFindMove, which is 30. Static initializers run in textual order,
		/// so rateFindMove is already set at this point.
		/// </summary>
		public static readonly int ads_activeCoins = rateFindMove;
		public static readonly int ads_coins = 15;//количество
		public static readonly int ads_coins_decrement = 2;
		/// <summary>
		/// Evaluates to 60000.
		/// </summary>
		public static readonly int ads_timeWaitNext = 1000 * 60;
	}
}
