/*
 * A stone object that grows in with a one-second elastic tween when placed on a map. When it is
 * removed, it shrinks out before marking itself deleted. It takes no part in growth, and it
 * reports itself busy while either tween is running.
 */
using System;
using System.Collections.Generic;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.GameObject
{
  public class AStone: AGameObject
  {
    /// <summary>
    /// The value scales the drawn size; the constructor starts it hidden, so nothing shows until
    /// onAddMap.
    /// </summary>
    private AAnimationShowTween mAnimShow = new AAnimationShowTween(1000, tweener.elastic.easeOut);
    
    /// <summary>
    /// Set on removal; render marks the stone deleted once the hide tween has finished.
    /// </summary>
    private bool mHideDeleted;

    public AStone()
    {
      mAnimShow.setHide();
    }

    protected override bool onSaveData(IStream stream)
    {
      return base.onSaveData(stream);
    }

    protected override bool onRestoreData(IStream stream)
    {
      return base.onRestoreData(stream);
    }

    public override void onUpdate(TimeSpan gameTime)
    {}

    public override void onUpdateSlow(TimeSpan gameTime)
    {
      base.onUpdateSlow(gameTime);
    }

    protected override void onRender(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
    {
      AViewCamera.depthFront(depth);
      // The sprite is drawn at the depth returned by depthBack.
      float df = AViewCamera.depthBack(depth);

      Vector2 pos = camera.positionToScreen(mPosition);
      float scale = camera.positionToScale(mPosition);

      mAnimShow.update(spriteBatch.gameTime);
      // The tween value multiplies the camera scale, so size follows the show and hide animation.
      onRenderTo(spriteBatch, pos, Color.White, 0, scale * (float)mAnimShow, df);

      // Deletion happens here rather than in onRemoveMap, so the stone stays drawable while it
      // shrinks.
      if (mAnimShow.isHide() && mHideDeleted) deleted();
    }

    public override void onRenderTo(ASpriteBatch spriteBatch, Vector2 ptScreen, Color color, float angle, float baseScale, float depth)
    {
      spriteBatch.drawSprite(sprite.object_stone, ptScreen, color, angle,
        new Vector2(64), ASpriteBatch.scale * baseScale, depth);
    }

    public override ETypeGrowrh onIsGrowrh(Point ptCell)
    {
      return ETypeGrowrh.none;
    }

    public override bool onGrowrh(Microsoft.Xna.Framework.Point ptCell, List<Point> outGrowrhCompleted)
    {
      return false;
    }

    protected override bool onAddMap(Point ptCell)
    {
      bool result = base.onAddMap(ptCell);
      
      mAnimShow.show();

      return result;
    }

    protected override bool onRemoveMap()
    {
      // The base is not called, so mMap and the position stay set during the hide. That also means
      // cancelDeleted can still clear the mark afterwards.
      mAnimShow.hide();
      mHideDeleted = true; // отложенное удаление

      return true;
    }

    public override bool onIsBusy()
    {
      if (base.onIsBusy()) return true;

      // Busy while the stone is appearing or disappearing.
      if (mAnimShow.isHiding() || mAnimShow.isShowing()) return true;

      return false;
    }
  }
}
