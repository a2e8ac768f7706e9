/*
 * First coin pack, passing 67330 together with the balance rate and coin amount for pack 1 to
 * AProduct_coins.
 */
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Microsoft.Xna.Framework;
using TelteRen.Balance;

namespace TelteRen.Applications.Store
{
  public class AProduct_coinsPack1 : AProduct_coins
  {
    public AProduct_coinsPack1( AStore store, AMarketplace marketplace )
      : base( store, marketplace, 67330, ABalance.rateCoinsPack1, ABalance.coinsPack1 ) {}
  }
}
