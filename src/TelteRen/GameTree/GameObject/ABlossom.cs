/*
 * Draws a blossom as two sprites turning in opposite directions around a point, with a slight
 * sway. show starts a 600 ms fade and scale-in plus a 2000 ms idle loop, and hide starts the
 * reverse fade. Once the fade has fully hidden, rendering stops until the next show.
 */
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.GameObject
{
  public class ABlossom
  {
    private bool mRender;
    private readonly AAnimationLoopSin2 mAnimIde = new AAnimationLoopSin2(2000);
    private readonly AAnimationShowTween mAnim = new AAnimationShowTween(600, tweener.exponential.easeOut);

    public ABlossom()
    {
    }

    public void render(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
    {
      if (!mRender) return;

      // Both animations advance only while rendering, so a hidden blossom's animations do not move
      // on.
      mAnimIde.update(spriteBatch.gameTime);
      mAnim.update(spriteBatch.gameTime);

      float valHide = (float)mAnim;
      float ide = (float)mAnimIde;

      float alpha = valHide;
      // The show value scales size as well as alpha, so the blossom grows from nothing as it fades
      // in.
      float s = valHide * scale * ASpriteBatch.scale * 1f;
      float a = angle + 0.1f * ide;
      // The two sprites get the angles +a and -a, and small depth offsets that layer them just
      // past the given depth.
      spriteBatch.drawSprite(sprite.tree_center_3, ptScreen, Color.White * alpha, a,
        new Vector2(64), s, depth + 0.0001f);
      spriteBatch.drawSprite(sprite.tree_center_2, ptScreen, Color.White * alpha, -a,
        new Vector2(64), s, depth + 0.0002f);
      
      // After a hide finishes, this skips all later work until show sets mRender again.
      if (mAnim.isHide()) mRender = false;
    }

    public void renderAddive(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
    {}

    public void show()
    {
      mRender = true;
      mAnim.show();
      mAnimIde.start();
    }

    public void hide()
    {
      // A hide before any show, or after the fade has ended, is ignored.
      if(mRender) mAnim.hide();
    }
  }
}
