/*
 * Shows a black logo screen with a centred name and a half-scale version string while each update
 * force-loads the next sprite frame. The screen exits only after more than cTime milliseconds have
 * passed and all mCount frames have been loaded. Input sets mExit, but the next update sets it
 * back to false while frames remain, so loading is never cut short.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Applications
{
    public class AScreenLogo : AScreen
    {
      /// <summary>
      /// Minimum display time in milliseconds.
      /// </summary>
      private const int             cTime = 500;

      private TimeSpan                           mTime = TimeSpan.FromMilliseconds( cTime );

      private bool                               mExit = false;

      /// <summary>
      /// Read once when the instance is created.
      /// </summary>
      private readonly uint                      mCount = sprite.count;  // количество кадров
      private UInt32                             mCurrent = 0;

      public AScreenLogo()
      {
      }

      public override void onHandleInput( AInputDevice input )
      {
        base.onHandleInput( input );

        if( input.touchIndex() >= 0 || input.isCancel() )
        { // выйти с экрана по любому нажатию кнопки/экрана и т.д.
          mExit = true;
        }
      }

      protected override void onUpdate( TimeSpan gameTime )
      {
        // While inactive, no frame loads and the timer does not advance.
        if( !isActive() )
          return;

        // Frames load from index 1 up to mCount. With mCount 3, updates 1 to 3 load frames 1 to 3,
        // and the fourth update sets mExit.
        mCurrent++;       
        if( mCurrent > mCount )
        {
          mExit = true;
        }
        else
        {
          screenManager.spriteLoadForced( mCurrent );
          mExit = false;
        }

        // Counts down by elapsed time. The strict "< 0" test means exactly 500 ms is not yet
        // enough.
        mTime = mTime - gameTime;
        if( mTime.TotalMilliseconds < 0 && mExit )
        {
          exitScreen();
        }
      }


      public override void onDraw( ASpriteBatch spriteBatch )
      {
        string name = "DEVSTUDIO";
        var font = AFonts.small;

        Vector2 ptScreenCenter = ASpriteBatch.viewPort.toVector2() / 2;
        Vector2 ptName = ptScreenCenter - ( font.MeasureString( name ) / 2 );

        spriteBatch.begin();
        spriteBatch.primitives.drawFadeScreen( 1.0f );
        spriteBatch.primitives.drawRectangle( new Rectangle( 0, 0, ASpriteBatch.viewPort.X, ASpriteBatch.viewPort.Y ), Color.Black );
        // Flushed before the text so the name and version are drawn over the black fill.
        spriteBatch.flush();
        spriteBatch.DrawString( font, name, ptName, Color.White );
        spriteBatch.DrawString( AFonts.small, AFrameworkSettings.version, new Vector2( 20.0f, 20.0f ), Color.White, 0.0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.0f );
        spriteBatch.end();
      }
    }
}
