/*
 * Tree node grown from a parent. It pops in with an elastic tween once its parent's branch has
 * fully extended, and it can grow further away from that parent. From the direction of its parent
 * it derives three candidate child directions: straight ahead, and one step of 60 degrees either
 * side of it. Tapping the forward cell grows a single child there, and tapping either side cell
 * grows both side children. Removal shrinks the node first and deletes it when the hide tween ends
 * inside onRender. The colour subclasses pick the sprites, the child type and the particle colour.
 */
using System;
using System.Collections.Generic;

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
    /// <summary>
    /// Nodo con capacità di crescita e un figlio.
    /// </summary>
    public class ATreeNode : ANode
    {
        /// <summary>
        /// Body sprite and centre sprite; a centre id of 0 means no centre sprite is drawn.
        /// </summary>
        protected readonly uint mSpriteID;
        protected readonly uint mCenterSpriteID;

        /// <summary>
        /// Set by onHideDeleted; once it is set, onShow is ignored and the node deletes itself when
        /// the hide tween ends.
        /// </summary>
        private bool mHideDeleted = false;

        /// <summary>
        /// Node scale tween; it starts hidden, so a new child stays invisible until onShow.
        /// </summary>
        private AAnimationShowTween mAnim = new AAnimationShowTween(500.0f, tweener.elastic.easeOut);
        /// <summary>
        /// Looping value added to the angle of the centre sprite.
        /// </summary>
        private readonly AAnimationLoopTween mAnimCenter = new AAnimationLoopTween(1000.0f, tweener.elastic.easeInOut);

        public ATreeNode(uint spriteID, uint centerSpriteID)
            : base()
        {
            mSpriteID = spriteID;
            mCenterSpriteID = centerSpriteID;

            mAnim.setHide();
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
        /// After the branches update, the blossoms are set. Neither shows while a child exists or
        /// the pop-in is unfinished. The growth blossom shows when one of the three candidate cells
        /// is free and enabled, and the plain blossom otherwise. For a node whose parent is not a
        /// neighbour, all candidates are -1, so it ends up showing the plain blossom.
        /// </summary>
        public override void onUpdateSlow(TimeSpan gameTime)
        {
            base.onUpdateSlow(gameTime);

            int iRayForward = -1, iRayLaterallyLeft = -1, iRayLaterallyRight = -1;
            calcRayChilds( out iRayForward, out iRayLaterallyLeft, out iRayLaterallyRight);
            if (isChilds() || !mAnim.isShow())
            {
                blossom.hide();
                blossomGrowrh.hide();
            }
            else if (isCorrectChild(iRayForward) || isCorrectChild(iRayLaterallyLeft) || isCorrectChild(iRayLaterallyRight))
            {
                blossom.hide();
                blossomGrowrh.show();
            }
            else
            {
                blossom.show();
                blossomGrowrh.hide();
            }
        }

        protected override void onRender(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
        {
            float depthFilter = AViewCamera.depthFront(depth);
            float depthLayer = AViewCamera.depthBack(depth);

            var ptScreen = camera.positionToScreen(mPosition);
            float camera_scale = camera.positionToScale(mPosition);

            ///anim:
            mAnim.update(spriteBatch.gameTime);
            // The body is scaled by mAnim, so it grows from zero after onShow and shrinks back on
            // removal.
            onRenderTo(spriteBatch, ptScreen, Color.White, 0.0f, camera_scale * (float)mAnim, depthLayer);

            // Branches and blossoms use the unanimated camera scale.
            renderWoodens(spriteBatch, ptScreen, 0.0f, camera_scale, depth);

            blossomGrowrh.render(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter + 0.002f);
            blossom.render(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter + 0.001f);

            // The selection ring shows only once the pop-in tween has completed.
            select.render(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter, mAnim.isShow());

            // Deletion happens only after the shrink has finished, so it needs onRender to keep
            // being called.
            if (mAnim.isHide()&&mHideDeleted)
                deleted();
        }
        public override void onRenderTo(ASpriteBatch spriteBatch, Vector2 ptScreen, Color color, float angle, float baseScale, float depth)
        {
            float scale = ASpriteBatch.scale * baseScale;
            spriteBatch.drawSprite(mSpriteID, ptScreen, color, angle, new Vector2(64.0f), scale, depth + 0.0001f);
            // The centre sprite is drawn at depth, under the body at depth + 0.0001, and spun by
            // adding the looping tween value to the angle.
            if (mCenterSpriteID != 0)
            {
                mAnimCenter.update(spriteBatch.gameTime);
                var ani = (float)mAnimCenter;
                spriteBatch.drawSprite(mCenterSpriteID, ptScreen, color, angle + ani, new Vector2(64.0f), scale, depth);
            }
        }
        protected override void onRenderAddive(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
        {
            float depthFilter = AViewCamera.depthFront(depth);
            float depthLayer = AViewCamera.depthBack(depth);

            var ptScreen = camera.positionToScreen(mPosition);
            float camera_scale = camera.positionToScale(mPosition);

            renderWoodensAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depth);

            blossomGrowrh.renderAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter + 0.002f);
            blossom.renderAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter + 0.001f);

            // mAnim is advanced only in onRender; this pass reads its state as it is.
            select.renderAddive(spriteBatch, ptScreen, 0.0f, camera_scale, depthFilter, mAnim.isShow());
        }

        /// <summary>
        /// Same gating as the root, without the active flag: a node with a child, or a target that
        /// is disabled or occupied, reports none. Otherwise the offset is checked against the
        /// candidates from calcRayChilds: forward gives forward, either side gives laterally, and
        /// anything else gives none.
        /// </summary>
        public override ETypeGrowrh onIsGrowrh(Point ptCell)
        {
            if (isChilds()) return ETypeGrowrh.none;

            if (!map.isEnabled(ptCell) || mMap.isObject(ptCell))
                return ETypeGrowrh.none;

            Point sub = ptCell.sub(positionCell);
            int iRayForward = -1, iRayLaterallyLeft = -1, iRayLaterallyRight = -1;
            calcRayChilds(out iRayForward, out iRayLaterallyLeft, out iRayLaterallyRight);

            if ((iRayForward >= 0) && (sub == ABoard.ray[iRayForward]))
                return ETypeGrowrh.forward;
            if ((iRayLaterallyLeft >= 0) && (sub == ABoard.ray[iRayLaterallyLeft]))
                return ETypeGrowrh.laterally;
            if ((iRayLaterallyRight >= 0) && (sub == ABoard.ray[iRayLaterallyRight]))
                return ETypeGrowrh.laterally;

            return ETypeGrowrh.none;
        }
        /// <summary>
        /// Grows from a tap on ptCell and lists the created cells in outGrowrhCompleted. Example: a
        /// parent along ray 1 gives forward 4 and sides 3 and 5, so tapping the ray 5 cell tries to
        /// create children at 3 and 5.
        /// </summary>
        public override bool onGrowrh(Point ptCell, List<Point> outGrowrhCompleted)
        {
            if (isChilds()) return false;

            if (!map.isEnabled(ptCell) || mMap.isObject(ptCell))
                return false;

            Point sub = ptCell.sub(positionCell);
            int iRayForward = -1, iRayLaterallyLeft = -1, iRayLaterallyRight = -1;
            calcRayChilds(out iRayForward, out iRayLaterallyLeft, out iRayLaterallyRight);

            // If creating the forward child fails, control falls to the else branch; the forward
            // offset never equals a side offset, so nothing is created and false is returned.
            if ((iRayForward >= 0) && (sub == ABoard.ray[iRayForward]) && createChildNode(iRayForward, onTypeChild()))
            {
                iRayLaterallyLeft = -1;
                iRayLaterallyRight = -1;
            }
            else
            {
                iRayForward = -1;
                if (((iRayLaterallyLeft >= 0) && (sub == ABoard.ray[iRayLaterallyLeft]))
                || ((iRayLaterallyRight >= 0) && (sub == ABoard.ray[iRayLaterallyRight])))
                {
                    // Both side children are tried independently, whichever side was tapped.
                    if (!createChildNode(iRayLaterallyLeft, onTypeChild()))
                        iRayLaterallyLeft = -1;
                    if (!createChildNode(iRayLaterallyRight, onTypeChild()))
                        iRayLaterallyRight = -1;
                }
            }

            if ((iRayForward < 0) && (iRayLaterallyLeft < 0) && (iRayLaterallyRight < 0))
                return false;

            if (iRayForward >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iRayForward]));
            if (iRayLaterallyLeft >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iRayLaterallyLeft]));
            if (iRayLaterallyRight >= 0)
                outGrowrhCompleted.Add(positionCell.add(ABoard.ray[iRayLaterallyRight]));

            return true;
        }

        protected virtual Type onTypeChild()
        {
            return typeof(ATreeNode);
        }

        /// <summary>
        /// Finds the ABoard.ray index that points from this cell to its parent. It then takes the
        /// opposite index as forward and the indices two steps either side of the parent direction
        /// as the sides, wrapped into 0..5. Example: a parent along ray 4 gives forward 1 (7-6),
        /// left 0 (6-6) and right 2. All three stay -1 when the parent is not a neighbour.
        /// </summary>
        private void calcRayChilds(out int iRayForward, out int iRayLaterallyLeft, out int iRayLaterallyRight)
        {
            int iRayParent = -1;
            Point sub = parentCell.sub(positionCell);
            if (sub == ABoard.ray[0])
                iRayParent = 0;
            else if (sub == ABoard.ray[1])
                iRayParent = 1;
            else if (sub == ABoard.ray[2])
                iRayParent = 2;
            else if (sub == ABoard.ray[3])
                iRayParent = 3;
            else if (sub == ABoard.ray[4])
                iRayParent = 4;
            else if (sub == ABoard.ray[5])
                iRayParent = 5;

            iRayForward = -1;
            iRayLaterallyLeft = -1;
            iRayLaterallyRight = -1;
            if (iRayParent >= 0)
            {
                ///rayos disponibles son opuesto y negati e positivi
                iRayForward = iRayParent + 3;
                if (iRayForward > 5)
                    iRayForward -= 6;

                iRayLaterallyLeft = iRayParent + 2;
                if (iRayLaterallyLeft > 5)
                    iRayLaterallyLeft -= 6;

                iRayLaterallyRight = iRayParent - 2;
                if (iRayLaterallyRight < 0)
                    iRayLaterallyRight += 6;
            }
        }

        /// <summary>
        /// True while the node is shown or showing, so it counts as visible from the moment onShow
        /// starts the tween; a node that is hiding or hidden does not.
        /// </summary>
        public override bool onIsShow()
        {
            if (!mAnim.isShow() && !mAnim.isShowing())
                return false;

            return true;
        }
        /// <summary>
        /// Called by the parent's branch once it has fully extended (see AWoodenRay.updateSlow),
        /// and ignored for a node already marked for deletion. Each call starts the pop-in and
        /// plays the particle, sound and vibration feedback.
        /// </summary>
        public override void onShow()
        {
            if (mHideDeleted) return;

            mAnim.show();

            map.particle.effectCharacter.terminated(mPosition, onColor());

            Devices.gSound.playOne("triple_click");
            Devices.gVibration.playOne(mVibr_show);
        }
        /// <summary>
        /// Vibration pattern passed to gVibration.playOne on show.
        /// </summary>
        static readonly int[] mVibr_show = { 40, 50, 50, 50, 40, 100 };

        /// <summary>
        /// Busy while any branch animates, and also while the node is neither shown nor showing:
        /// that covers a node still waiting for its parent's branch and one that is hiding or
        /// hidden.
        /// </summary>
        public override bool onIsBusy()
        {
            if (base.onIsBusy()) return true;

            if (!onIsShow()) return true;

            return false;
        }

        /// <summary>
        /// Replaces the immediate deletion in ANode: the node shrinks first, and onRender deletes
        /// it when the hide tween is done.
        /// </summary>
        public override void onHideDeleted()
        {
            mAnim.hide();
            mHideDeleted = true;
        }
    }

    #region tree-color
    ///@{ alberi colorate.
    public class ATree_green : ATreeNode
    {
        public ATree_green()
            : base(sprite.candy_green, sprite.candy_green_center)
        {
        }
        /// <summary>
        /// Each colour grows children of its own type and uses its colour for the show particle
        /// effect.
        /// </summary>
        protected override Type onTypeChild()
        {
            return typeof(ATree_green);
        }

        public override Color onColor()
        {
            return Color.Green;
        }
    }
    public class ATree_orange : ATreeNode
    {
        public ATree_orange()
            : base(sprite.candy_orange, sprite.candy_orange_center)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_orange);
        }

        public override Color onColor()
        {
            return Color.Orange;
        }
    }
    public class ATree_pink : ATreeNode
    {
        public ATree_pink()
            : base(sprite.candy_pink, sprite.candy_pink_center)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_pink);
        }

        public override Color onColor()
        {
            return Color.Pink;
        }
    }
    public class ATree_red : ATreeNode
    {
        public ATree_red()
            : base(sprite.candy_red, sprite.candy_red_center)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_red);
        }

        public override Color onColor()
        {
            return Color.Red;
        }
    }
    public class ATree_yellow : ATreeNode
    {
        public ATree_yellow()
            : base(sprite.candy_yellow, sprite.candy_yellow_center)
        {
        }
        protected override Type onTypeChild()
        {
            return typeof(ATree_yellow);
        }

        public override Color onColor()
        {
            return Color.Yellow;
        }
    }
    ///@}
    #endregion
}
