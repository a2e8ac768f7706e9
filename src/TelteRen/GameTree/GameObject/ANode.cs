/*
 * Base board node for the growing tree. It records the cell of the node that created it. It finds
 * its children by scanning the six neighbour cells given by ABoard.ray for an ANode whose
 * parentCell equals this node's cell. It keeps one AWoodenRay branch for each direction a child
 * was created in. createChildNode is the growth step the subclasses share: it builds the child
 * through AFactoryStream, sets this cell as the child's parent, puts it on the map and adds a
 * branch. Slow updates and both render passes just walk the branch list. ASelect draws the pulsing
 * selection ring, which onSelected turns on only for nodes without children.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;

using TelteRen.Factory;
using TelteRen.GameTree.Maps;

namespace TelteRen.GameTree.GameObject
{
    /// <summary>
    /// Nodo con capacità di crescita, figli multipli ed un massimo di 3 figli.
    /// </summary>
    public class ANode : AGameObject
    {
        /// <summary>
        /// Shared by subclasses: select holds the selection state and draws the ring, while blossom
        /// and blossomGrowrh are shown and hidden by the subclass slow updates to mark the node's
        /// growth state.
        /// </summary>
        protected readonly ASelect select = new ASelect();
        protected readonly ABlossom blossom = new ABlossom();
        protected readonly ABlossomGrowrh blossomGrowrh = new ABlossomGrowrh();

        /// <summary>
        /// Holds at most one branch per ray index, because createChildNode skips adding a second
        /// one for a direction that already has a branch.
        /// </summary>
        private readonly List<AWoodenRay> mWoodenChilds = new List<AWoodenRay>();

        /// <summary>
        /// Cell of the node that created this one, set through setParentCell; neighbour scans
        /// compare it with their own cell to decide whether this node is their child.
        /// </summary>
        private Point mParentCell = Point.Zero;

        protected bool mActive = true; ////se false il nodo non può generare figli.

        public ANode()
        {
        }

        protected override bool onSaveData(IStream stream)
        {
            return base.onSaveData(stream);
        }
        protected override bool onRestoreData(IStream stream)
        {
            return base.onRestoreData(stream);
        }

        public bool active { get { return mActive; } set { mActive = value; } }

        /// <summary>
        /// Busy while any branch reports isBusy, that is, while its tween is showing or hiding.
        /// </summary>
        public override bool onIsBusy()
        {
            foreach (var ray in mWoodenChilds)
                if (ray.isBusy())
                    return true;

            return false;
        }

        public override void onUpdate(TimeSpan gameTime)
        {
        }
        /// <summary>
        /// Each branch is told whether this node is shown; a branch extends, and reveals its child,
        /// only while that flag is true and the child still names this cell as parent.
        /// </summary>
        public override void onUpdateSlow(TimeSpan gameTime)
        {
            foreach (var wooden in mWoodenChilds)
                wooden.updateSlow(gameTime, map, positionCell, onIsShow());
        }

        protected void renderWoodens(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
        {
            // Each branch gets a depth 0.0001 above the previous one so overlapping branches keep
            // a stable order; three branches starting at 0.5 use 0.5, 0.5001 and 0.5002.
            float depthNext = depth;
            foreach (var wooden in mWoodenChilds)
            {
                wooden.renderTo(spriteBatch, ptScreen, angle, scale, depthNext);
                depthNext += 0.0001f;
            }
        }
        protected void renderWoodensAddive(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth)
        {
            // Same depth stepping as renderWoodens, for the additive pass.
            float depthNext = depth;
            foreach (var wooden in mWoodenChilds)
            {
                wooden.renderAddiveTo(spriteBatch, ptScreen, angle, scale, depthNext);
                depthNext += 0.0001f;
            }
        }

        /// <summary>
        /// True at the first neighbour cell, taken from the ABoard.ray offsets, for which isGrowrh
        /// holds; false if none does.
        /// </summary>
        public override bool onIsAvailableGrowrh() ///se esistono caselle disponibili per l'operazione di crescita.
        {
            foreach (var ray in ABoard.ray)
            {
                var ptCreate = positionCell.add(ray);
                if (isGrowrh(ptCreate))
                    return true;
            }

            return false;
        }

        public bool isChild(Point ptChild)
        {
            // Without a map there is nothing to look up, so no cell counts as a child.
            if (mMap == null) return false;

            // Cells off the board are rejected before getObject is called.
            if (!mMap.isCorrectPos(ptChild)) return false;

            // Only an ANode whose recorded parent is this node's cell counts, so a neighbour grown
            // by another node is not a child.
            var tree = mMap.getObject(ptChild) as ANode;
            if (tree != null)
                if (tree.parentCell == positionCell)
                    return true;

            return false;
        }
        /// <summary>
        /// Same parent test as isChild, applied to each neighbour in ABoard.ray order and stopping
        /// at the first child found.
        /// </summary>
        protected bool isChilds()
        {
            if (mMap == null) return false;

            foreach (var ray in ABoard.ray)
            {
                var ptChild = positionCell.add(ray);
                if (mMap.isCorrectPos(ptChild))
                {
                    var tree = mMap.getObject(ptChild) as ANode;
                    if (tree != null)
                        if (tree.parentCell == positionCell)
                            return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether a child could go in direction ray: the index must be non-negative and the
        /// target cell must be on the board, enabled and empty. Callers pass -1 for a direction
        /// that does not exist, which gives false.
        /// </summary>
        protected bool isCorrectChild(int ray)
        {
            if (ray < 0) return false;

            Point ptChild = positionCell.add(ABoard.ray[ray]);
            if (!mMap.isCorrectPos(ptChild)) return false;

            if (mMap.isObject(ptChild) || !mMap.isEnabled(ptChild)) return false;

            return true;
        }
        /// <summary>
        /// Creates a child of the given type one step along ABoard.ray[ray] and returns whether it
        /// was placed. It fails for a negative index, a disabled or occupied cell, or a type the
        /// factory does not turn into an ANode. The parent cell is set before addObject, so the
        /// child already knows its parent when it lands on the map.
        /// </summary>
        protected bool createChildNode(int ray, Type type)
        {
            if (ray < 0) return false;

            Point ptChild = positionCell.add(ABoard.ray[ray]);
            if (!map.isEnabled(ptChild) || map.isObject(ptChild)) return false;

            ANode tree = AFactoryStream.creationFromType(type) as ANode;
            if (tree == null) return false;

            tree.setParentCell(positionCell);

            map.addObject(tree, ptChild);


            // Growing again along a ray that already has a branch reuses that branch instead of
            // adding a duplicate.
            bool bNew = true;
            foreach (var exist in mWoodenChilds)
                if (exist.ray == ray)
                {
                    bNew = false;
                    break;
                }
            if (bNew)
                mWoodenChilds.Add(new AWoodenRay(ray));

            return true;
        }

        public void setParentCell(Point ptCell)
        {
            mParentCell = ptCell;
        }
        public Point parentCell { get { return mParentCell; } }

        public virtual bool onIsShow()
        {
            return true;
        }
        public virtual void onShow()
        {
        }
        /// <summary>
        /// The default removes the node at once; ATreeNode overrides this to shrink the node first.
        /// </summary>
        public virtual void onHideDeleted()
        {
            deleted();
        }
        public override void onSelected(bool value)
        {
            // Only nodes without children can show as selected; a node with children is always
            // cleared, even when value is true.
            if (value && !isChilds())
                select.selected(true);
            else
                select.selected(false);
        }
        public override bool onIsSelected()
        {
            return select.isSelected();
        }
        /// <summary>
        /// A node is the last one when no neighbour names it as parent, which costs a six-cell scan
        /// on each call.
        /// </summary>
        public bool isLastNode()///nodo finale
        {
            ///find child
            if (!isChilds())
                return true;

            return false;
        }

        public virtual Color onColor()
        {
            return Color.White;
        }
    }

    /// <summary>
    /// Selection ring with a pop-in tween and an idle pulse; selected() sets the state and render
    /// drives the animation.
    /// </summary>
    public class ASelect
    {
        private bool mSelect = false;
        /// <summary>
        /// True from the moment the pop-in starts until the hide tween has finished, so a
        /// deselected ring keeps drawing while it fades out.
        /// </summary>
        private bool mSelectStart = false;
        private readonly AAnimationLoopSin2 mAnimIde = new AAnimationLoopSin2(1000.0);
        private readonly AAnimationShowTween mAnimSelect = new AAnimationShowTween(600.0f, tweener.exponential.easeOut);

        public ASelect()
        {
        }

        /// <summary>
        /// Three cases each frame. A newly selected, shown node starts the show tween (300) and the
        /// idle loop once. A node that is started but no longer selected or shown asks the tween to
        /// hide (600). A node that never started returns without updating or drawing anything.
        /// </summary>
        public void render(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth, bool isShow)
        {
            if (mSelect && isShow)
            {
                if (!mSelectStart)
                {
                    mSelectStart = true;
                    mAnimSelect.show(300.0f);
                    mAnimIde.start();
                }
            }
            else if (mSelectStart)
                mAnimSelect.hide(600.0f);
            else
                return;

            mAnimIde.update(spriteBatch.gameTime);
            mAnimSelect.update(spriteBatch.gameTime);

            // sca drives both opacity and size, and the idle value adds a small pulse on top of a
            // 1.2 base: with ani and sca both at 1, the ring is drawn at 1.25 times the node
            // scale.
            var sca = (float)mAnimSelect;
            var ani = (float)mAnimIde;

            var alp = sca;
            var scaS = sca * scale * ASpriteBatch.scale * (1.2f + 0.05f * ani);
            var angS = angle;

            spriteBatch.drawSprite(sprite.tree_selected, ptScreen, Color.White * alp, angS, new Vector2(64.0f), scaS, depth);

            // Resetting here lets the next selection replay the pop-in instead of staying at the
            // hidden end state.
            if (mAnimSelect.isHide())
                mSelectStart = false;
        }
        public void renderAddive(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, float depth, bool isShow)
        {
        }

        public void selected(bool select)
        {
            mSelect = select;
        }
        public bool isSelected()
        {
            return mSelect;
        }
    }

}
