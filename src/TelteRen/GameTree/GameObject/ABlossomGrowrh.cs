/*
 * Draws the growing-stage blossom the same way as ABlossom, but with the tree_center_1 sprite, at
 * 1.3× size and with a wider sway. show fades and scales it in over 600 ms, and hide fades it out,
 * after which render does nothing until the next show.
 */
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.GameObject
{
  public class ABlossomGrowrh
  {
    private bool mRender;
    private readonly AAnimationLoopSin2 mAnimIde = new AAnimationLoopSin2(2000);
    private readonly AAnimationShowTween mAnim = new AAnimationShowTween(600, tweener.exponential.easeOut); 

    public ABlossomGrowrh()
    {
    }

    public void render(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
    {
      if (!mRender) return;

      // Animations advance only during render, with the frame's gameTime.
      mAnimIde.update(spriteBatch.gameTime);
      mAnim.update(spriteBatch.gameTime);

      float valHide = (float)mAnim;
      float ide = (float)mAnimIde;

      float alpha = valHide;
      // The 1.3 factor and the 0.5 sway make this stage larger and livelier than ABlossom, which
      // uses 1 and 0.1.
      float s = valHide * scale * ASpriteBatch.scale * 1.3f;
      float a = angle + 0.5f * ide;
      spriteBatch.drawSprite(sprite.tree_center_1, ptScreen, Color.White * alpha, a,
         new Vector2(64), s, depth + 0.0001f);
      spriteBatch.drawSprite(sprite.tree_center_2, ptScreen, Color.White * alpha, -a,
         new Vector2(64), s, depth + 0.0002f);
      
      // Rendering stops once the hide fade has completed.
      if (mAnim.isHide()) mRender = false;
    }

    public void renderAddive(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
    {
    }

    public void show()
    {
      mRender = true;
      mAnim.show();
      mAnimIde.start();
    }

    public void hide()
    {
      // Only starts fading when the blossom is currently rendered.
      if (mRender) mAnim.hide();
    }
  }
}
