/*
 * Animated branch drawn from a node toward its child in one of the six board directions. On each
 * slow update the owning node passes its map, cell and visibility. The branch extends while a
 * child in its direction names the owner's cell as parent and the owner is shown, and it retracts
 * otherwise. Once fully extended, it calls the child's onShow, so the child appears only after its
 * branch. Rendering cuts a strip from the wooden_ray sprite whose width follows the tween and
 * rotates it to the branch direction.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Devices = Obbelia.SystemProgram.Devices;
using TelteRen.GameTree.Maps;

namespace TelteRen.GameTree.GameObject
{
    public class AWoodenRay
    {
        private readonly int mRay;
        private readonly float mAngle;

        private bool mShow = false;
        private readonly AAnimationShowTween mAnimation = new AAnimationShowTween(500.0f, tweener.exponential.easeOut);

        /// <summary>
        /// 60 degrees per ray index, offset by -90 degrees: ray 0 gives -90 degrees and ray 3 gives
        /// +90.
        /// </summary>
        public AWoodenRay(int ray)
        {
            mRay = ray;
            mAngle = (float)(Math.PI / 3.0 * ray - Math.PI / 2.0);
        }

        public int ray { get { return mRay; } }

        public void updateSlow(TimeSpan gameTime, ABoard map, Point positionCell, bool isActive)
        {
            if (map == null)
            {
                hide();
                return;
            }

            Point pos = positionCell.add(ABoard.ray[mRay]);
            var tree = map.getObject(pos) as ANode;
            if ((tree != null) && (tree.parentCell == positionCell) && isActive)
            {
                show();
                if (mAnimation.isShow())
                    if (!tree.onIsShow())
                        tree.onShow();
            }
            else
                hide();
        }

        protected void show()
        {
            // Only the change from hidden to shown starts the tween and the sound, so the repeated
            // calls on each slow update do nothing more.
            if (mShow) return;

            mShow = true;
            mAnimation.show();

            Devices.gSound.playOne("log_triple");
        }
        protected void hide()
        {
            // mShow is not cleared here; renderTo clears it after the hide tween finishes, so the
            // branch keeps drawing while it retracts.
            if (!mShow) return;

            mAnimation.hide();
        }

        public void renderTo(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
        {
            if (mShow)
            {
                // The tween is advanced only here, and renderAddiveTo uses the value this pass
                // left.
                mAnimation.update(spriteBatch.gameTime);

                if (mAnimation.isHide())
                    mShow = false;

                float sca = (float)mAnimation;
                // The visible width follows the tween and the source rectangle ends at x = 134.
                // For example, sca 0.5 gives width 67 and the strip from x 67 to 134 of the
                // sprite.
                int wit = 134;
                var width = (int)Math.Floor(wit * sca);
                var rect = new Rectangle(wit - width, 0, width, 64);
                var origin = new Vector2(10.0f, 32.0f);
                spriteBatch.Draw(spriteBatch.getSprite(sprite.wooden_ray), ptScreen, rect, Color.White, angle + mAngle, origin, scale * ASpriteBatch.scale, SpriteEffects.None, depth);
            }
        }
        public void renderAddiveTo(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
        {
            if (mShow)
            {
                float sca = (float)mAnimation;
                float alp = 1.0f;
                // The additive part uses the 98-pixel strip starting at x 137, cut the same way:
                // sca 0.5 gives width 49 and x 186 to 235.
                int wit = 98;
                var width = (int)Math.Floor(wit * sca);
                var rect = new Rectangle(137 + (wit - width), 0, width, 64);
                var origin = new Vector2(-10.0f, 32.0f);
                spriteBatch.Draw(spriteBatch.getSprite(sprite.wooden_ray), ptScreen, rect, Color.White * alp, angle + mAngle, origin, scale * ASpriteBatch.scale, SpriteEffects.None, depth);
            }
        }

        /// <summary>
        /// Busy only while the tween is showing or hiding; fully shown or fully hidden counts as
        /// idle.
        /// </summary>
        public bool isBusy()
        {
            if (!mAnimation.isShowing())
                if (!mAnimation.isHiding())
                    return false;

            return true;
        }
    }
}
