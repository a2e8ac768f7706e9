/*
 * Coin pack product that takes its sprite, coin amount and marketplace ID from ABalance; all
 * behaviour is inherited from AProduct_coins.
 */
using TelteRen.Balance;

namespace TelteRen.Applications.Store
{
    public class AProduct_coinsPack2 : AProduct_coins
    {
        public AProduct_coinsPack2(AStore store, Obbelia.SystemProgram.Devices.AMarketplace marketplace)
            : base(store, marketplace, 0x00010003, ABalance.rateCoinsPack2, ABalance.coinsPack2)
        {
        }
    }
}
