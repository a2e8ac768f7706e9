/*
 * Base store product whose virtual hooks all default to doing nothing: disabled, not busy, with
 * empty description and rate. Subclasses override them and use the shared mStore.
 */
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Microsoft.Xna.Framework;

namespace TelteRen.Applications.Store
{
  public class AProduct
  {
    protected readonly AStore mStore;

    public AProduct( AStore store )
    {
      mStore = store;
    }

    public virtual void onUpdateSlow( System.TimeSpan gameTime )
    {
    }

    public virtual void onRender( ASpriteBatch spriteBatch, Vector2 ptScreenCenter, Color color, float rotation, float scale, float depth )
    {
    }

    public virtual string onDescription()
    {
      return string.Empty;
    }

    public virtual string onRate()
    {
      return string.Empty;
    }

    public virtual bool onIsEnabled()
    {
      return false;
    }

    public virtual bool onIsBusy()
    {
      return false;
    }

    public virtual void onBuy( ABuyer buyer )
    {
    }
  }
}
