/*
 * Root of a tree: a fixed node that draws a candy sprite over an energy cell and grows three
 * children at once in one of two fans. The tapped cell picks the fan. An offset matching ray 0, 2
 * or 4 grows into all three even directions, and one matching 1, 3 or 5 grows into all three odd
 * ones, using the child type from onTypeChild. Once any child exists, the root offers no more
 * growth and hides its blossoms. mActive tweens the blossom scale in and out. The colour
 * subclasses only choose the sprite and the matching ATree child type.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using TelteRen.GameTree.Maps;

namespace TelteRen.GameTree.GameObject
{
    public class ARootNode : ANode
    {
        /// <summary>
        /// Sprite for the root body, chosen by each colour subclass.
        /// </summary>
        protected readonly uint mSpriteID;

        /// <summary>
        /// Result of the child scan from the last slow update.
        /// </summary>
        private bool mChilds = false;

        /// <summary>
        /// Blossom scale, tweened up while mActive is true and down while it is false.
        /// </summary>
        private readonly AAnimationShowTween mAnimActive = new AAnimationShowTween(500.0f, tweener.elastic.easeOut);

        public ARootNode(uint spriteID) 
        {
            mSpriteID = spriteID;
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
        {
        }
        /// <summary>
        /// With a child, both blossoms hide; without one, only the growth blossom is shown and the
        /// plain blossom is left as it was.
        /// </summary>
        public override void onUpdateSlow(TimeSpan gameTime)
        {
            base.onUpdateSlow(gameTime);

            mChilds = isChilds();

            if (mChilds)
            {
                blossom.hide();
                blossomGrowrh.hide();
            }
            else
                blossomGrowrh.show();
        }

        protected override void onRender(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
        {
            // The body goes to the back layer, and the blossoms and selection ring go to the front
            // layer of this depth; the branches use the raw depth.
            float depthFilter = AViewCamera.depthFront(depth);
            float depthLayer = AViewCamera.depthBack(depth);

            var ptScreen = camera.positionToScreen(mPosition);
            float camera_scale = camera.positionToScale(mPosition);

            onRenderTo(spriteBatch, ptScreen, Color.White, 0.0f, camera_scale, depthLayer);

            renderWoodens(spriteBatch, ptScreen, 0.0f, camera_scale, depth);

            // The tween is advanced only in this pass, and the additive pass reads its current
            // value. Show is asked for only from the hidden state and hide only from the shown
            // state, so a tween already in motion is not restarted.
            mAnimActive.update(spriteBatch.gameTime);
            if (mActive)
            {
                if(mAnimActive.isHide())
                    mAnimActive.show();
            }
            else if(mAnimActive.isShow())
                mAnimActive.hide();
            float scale = (float)mAnimActive * camera_scale;

            // The growth blossom sits 0.002 and the plain one 0.001 above the selection depth, so
            // the three keep a fixed order.
            blossomGrowrh.render(spriteBatch, ptScreen, 0.0f, scale, depthFilter + 0.002f);
            blossom.render(spriteBatch, ptScreen, 0.0f, scale, depthFilter + 0.001f);

            // Roots pass isShow as true, so their selection ring depends only on selected().
            select.render(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter, true);
        }
        public override void onRenderTo(ASpriteBatch spriteBatch, Vector2 ptScreen, Color color, float angle, float scale, float depth)
        {
            // The candy sprite is drawn at depth + 0.00001 and the energy cell at depth; the small
            // difference keeps the two layers in a fixed order.
            spriteBatch.drawSprite(mSpriteID, ptScreen, color, angle, new Vector2(64.0f), ASpriteBatch.scale * scale, depth + 0.00001f);
            spriteBatch.drawSprite(sprite.energy_cell, ptScreen, color, angle, new Vector2(64.0f), ASpriteBatch.scale * scale, depth);
        }
        protected override void onRenderAddive(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
        {
            float depthFilter = AViewCamera.depthFront(depth);
            float depthLayer = AViewCamera.depthBack(depth);

            var ptScreen = camera.positionToScreen(mPosition);
            float camera_scale = camera.positionToScale(mPosition);

            renderWoodensAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depth);

            // Uses mAnimActive as onRender left it, without advancing it.
            float scale = (float)mAnimActive * camera_scale;

            blossomGrowrh.renderAddive(spriteBatch, ptScreen, 0.0f, scale, depthFilter + 0.002f);
            blossom.renderAddive(spriteBatch, ptScreen, 0.0f, scale, depthFilter + 0.001f);

            select.renderAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter, true);
        }

        /// <summary>
        /// Reports which fan a tap on ptCell would grow. It gives none if the root is inactive,
        /// already has a child, or the cell is disabled or occupied. It gives up for offsets equal
        /// to ray 0, 2 or 4, down for 1, 3 or 5, and none for any cell that is not a direct
        /// neighbour.
        /// </summary>
        public override ETypeGrowrh onIsGrowrh(Point ptCell)
        {
            if (!mActive) return ETypeGrowrh.none;

            if (isChilds()) return ETypeGrowrh.none;

            if (!map.isEnabled(ptCell) || mMap.isObject(ptCell))
                return ETypeGrowrh.none;

            Point sub = ptCell.sub(positionCell);
            if (sub == ABoard.ray[0] || sub == ABoard.ray[2] || sub == ABoard.ray[4])
                return ETypeGrowrh.up;
            if (sub == ABoard.ray[1] || sub == ABoard.ray[3] || sub == ABoard.ray[5])
                return ETypeGrowrh.down;

            return ETypeGrowrh.none;
        }
        /// <summary>
        /// Grows the whole fan that contains ptCell and adds each created cell to
        /// outGrowrhCompleted; returns false if no child could be created.
        /// </summary>
        public override bool onGrowrh(Point ptCell, List<Point> outGrowrhCompleted)
        {
            if (isChilds()) return false;

            if (!map.isEnabled(ptCell) || mMap.isObject(ptCell))
                return false;

            Point sub = ptCell.sub(positionCell);

            // The three indices are the fan's members, and -1 marks an unused direction, for which
            // createChildNode returns false. Example: a ptCell one step along ray 4 picks 0, 2 and
            // 4; if the ray 2 cell is occupied, only the ray 0 and ray 4 cells are created and
            // listed.
            int iForward = -1, iAxeLeft = -1, iAxeRight = -1;
            if (sub == ABoard.ray[0] || sub == ABoard.ray[2] || sub == ABoard.ray[4])
            {
                iForward = 0;
                iAxeLeft = 2;
                iAxeRight = 4;
            }
            else if (sub == ABoard.ray[1] || sub == ABoard.ray[3] || sub == ABoard.ray[5])
            {
                iForward = 1;
                iAxeLeft = 3;
                iAxeRight = 5;
            }
            // Each direction is tried on its own, so one blocked cell does not stop the others; a
            // failure marks its index -1 so it is left out of the output.
            if (!createChildNode(iForward, onTypeChild()))
                iForward = -1;
            if (!createChildNode(iAxeLeft, onTypeChild()))
                iAxeLeft = -1;
            if (!createChildNode(iAxeRight, onTypeChild()))
                iAxeRight = -1;

            if ((iForward < 0)&&(iAxeLeft < 0)&&(iAxeRight < 0))
                return false;

            // Output order is forward, left, right, with failed directions skipped.
            if (iForward >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iForward]));
            if (iAxeLeft >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iAxeLeft]));
            if (iAxeRight >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iAxeRight]));

            return true;
        }

        /// <summary>
        /// Type of every child the root grows; the colour subclasses return their matching ATree
        /// type.
        /// </summary>
        protected virtual Type onTypeChild()
        {
            return typeof(ATreeNode);
        }
    }

    #region roots-color
    ///@{ radici colorate.

    public class ARoot_green : ARootNode
    {
        public ARoot_green()
            : base(sprite.candy_green)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_green);
        }
    }
    public class ARoot_orange : ARootNode
    {
        public ARoot_orange()
            : base(sprite.candy_orange)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_orange);
        }
    }
    public class ARoot_pink : ARootNode
    {
        public ARoot_pink()
            : base(sprite.candy_pink)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_pink);
        }
    }
    public class ARoot_red : ARootNode
    {
        public ARoot_red()
            : base(sprite.candy_red)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_red);
        }
    }
    public class ARoot_yellow : ARootNode
    {
        public ARoot_yellow()
            : base(sprite.candy_yellow)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_yellow);
        }
    }

    ///@}
    #endregion
}
