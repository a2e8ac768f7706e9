/*
 * Map action that lets the player build a level and then test-play it. onHandleInput turns a touch
 * into a selected cell, which the next onExecute consumes according to the current state: toggling
 * cells, placing or removing roots, or, in play, checking whether the played map qualifies.
 * Switching between editing and playing clears grown trees, sets root activity and removes the
 * win, fail and find-move actions, then raises signal_clearMap. The completed button becomes
 * usable only after a valid test play, and pressing it raises signal_completed.
 */
using System;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.GameObject;
using Microsoft.Xna.Framework;
using Obbelia;
using Obbelia.GUI;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.GameTree.Maps;

namespace TelteRen.Level.WebLevels {
    //--------------------------------
    // AAction_LevelEditor
    //--------------------------------
    public class AAction_levelEditor : AAction {
        //---------------------
        // fields

        private  const int        cRootMin = 1;
        /// <summary>
        /// A level is valid with 1 to 5 roots and at least 5 other cells: enabled cells while
        /// editing, or trees after a test play.
        /// </summary>
        private  const int        cRootMax = 5;
        private  const int        cTreeMin = 5;

        public event eventVoid    signal_completed;
        
        private enum EState {
            cells, seeds, play, completed
        };
        private readonly AFrame          mGUI;
        private readonly AButtonIcon     mButCells;
        private readonly AButtonIcon     mButSeeds;
        private readonly AButtonIcon     mButLevelPlay;
        private readonly AButtonIcon     mButLevelCancel;
        private readonly AButtonIcon     mButCompleted;
        private readonly AButtonIcon     mButFindMove;
        /// <summary>
        /// Cell picked by the last touch. Point.Zero means no selection, and each command resets it
        /// after use.
        /// </summary>
        private Point                    mSelectCell   = Point.Zero;
        private bool                     mFindMove;
        /// <summary>
        /// Requests a clearMap on the next onExecute; both mode switches set it.
        /// </summary>
        private bool                     mClearMap;
        /// <summary>
        /// Value that clearMap gives every node's active flag: false while editing, so placed roots
        /// stay idle, and true for play.
        /// </summary>
        private bool                     mNodeActive;
        /// <summary>
        /// True while a touch is held after it selected a cell, so one press selects only once.
        /// </summary>
        private bool                     mPushInput;

        private                      EState mState;

        //------------------
        // constructors

        public AAction_levelEditor() {
            mGUI = new AFrame(0, 0, 300, 200);

            var sc = 0.5f;

            mButCells = new AButtonIcon(mGUI, sprite.gui_icon_plus); // cells
            mButCells.signal_click += slot_clickCells;
            mButCells.scale = sc;
            mGUI.addWidget(mButCells);
            mButSeeds = new AButtonIcon(mGUI, sprite.gui_icon_seeds); // roots
            mButSeeds.signal_click += slot_clickSeeds;
            mButSeeds.scale = sc;
            mGUI.addWidget(mButSeeds);
            mButLevelPlay = new AButtonIcon(mGUI, sprite.gui_icon_play);
            mButLevelPlay.signal_click += slot_levelPlay;
            mButLevelPlay.scale = sc;
            mGUI.addWidget(mButLevelPlay);
            mButLevelCancel = new AButtonIcon(mGUI, sprite.gui_icon_cancel);
            mButLevelCancel.signal_click += slot_levelEdit;
            mButLevelCancel.scale = sc;
            mGUI.addWidget(mButLevelCancel);
            mButCompleted = new AButtonIcon(mGUI, sprite.gui_icon_ok); // complete
            mButCompleted.scale = 0.8f;
            mButCompleted.signal_click += slot_completed;
            mGUI.addWidget(mButCompleted);

            mButFindMove = new AButtonIcon(mGUI, sprite.gui_icon_findmove);
            mButFindMove.scale = sc;
            mButFindMove.signal_click += slot_findMove;
            mButFindMove.enabled    = false;
            mGUI.addWidget(mButFindMove);

            onResize();

            // Starts in cell-editing mode, and the map is cleared on the first execute.
            slot_levelEdit();
        }

        public override void onResize() {
            var sizeScreen = ASpriteBatch.viewPort;

            mGUI.setPosition(0, 0, sizeScreen.X, sizeScreen.Y);
            
            // Seeds sits in the bottom-right corner with cells above it. Find-move and play run
            // leftward along the bottom. Cancel shares play's spot, since only one of the two is
            // visible at a time. Completed sits top-left.
            mButCells.setPosition(mGUI.contentWidth - mButCells.width - 5, mGUI.contentHeight - mButSeeds.width - 5 - mButCells.width - 5);
            mButSeeds.setPosition(mGUI.contentWidth - mButSeeds.width - 5, mGUI.contentHeight - mButSeeds.height - 5); 
            mButFindMove.setPosition(mButCells.left - 5 - mButFindMove.width, mGUI.contentHeight - mButFindMove.width - 5);
            mButLevelPlay.setPosition(mButFindMove.left - 5 - mButLevelPlay.width, mGUI.contentHeight - mButLevelPlay.width - 5);
            mButLevelCancel.setPosition(mButLevelPlay.leftTop);
            mButCompleted.setPosition(5, 5);
        }

        void slot_findMove() {
            mFindMove = true;
        }

        void slot_clickCells() {
            mButCells.checkbox = true;
            mButSeeds.checkbox = false;
            mState = EState.cells;
        }

        void slot_clickSeeds() {
            mButCells.checkbox = false;
            mButSeeds.checkbox = true;
            mState = EState.seeds;
        }

        /// <summary>
        /// Enters test play: the edit buttons are locked, cancel replaces play, and the next
        /// execute clears the map with nodes active.
        /// </summary>
        void slot_levelPlay() {
            mButCells.checkbox = false;
            mButSeeds.checkbox = false;
            mButCells.enabled  = false;
            mButSeeds.enabled  = false;
            mButCompleted.enabled = false;
            mButLevelPlay.enabled = false;
            mButLevelPlay.visible = false;
            mButLevelCancel.enabled = true;
            mButLevelCancel.visible = true;
            mState             = EState.play;
            mClearMap          = true;
            mNodeActive        = true;
        }

        /// <summary>
        /// Returns to cell editing: play replaces cancel, completed stays disabled, and the next
        /// execute clears the map with nodes inactive.
        /// </summary>
        void slot_levelEdit() {
            mButCells.checkbox = true;
            mButSeeds.checkbox = false;
            mButCells.enabled = true;
            mButSeeds.enabled = true;
            mButCompleted.enabled = false;
            mButLevelPlay.enabled = true;
            mButLevelPlay.visible = true;
            mButLevelCancel.enabled = false;
            mButLevelCancel.visible = false;
            mState             = EState.cells;
            mClearMap          = true;
            mNodeActive        = false;
        }
        
        void slot_completed() {
            mState = EState.completed;
            if (signal_completed != null) {
                signal_completed();
            }
        }

        //------------------
        // AAction_scene

        public override void onUpdate(TimeSpan gameTime, AWorldMap map) {
            mGUI.onUpdate(gameTime);
        }

        /// <summary>
        /// Each tick applies the pending selection for the current mode, then any pending clear,
        /// then any pending find-move toggle. The play and completed states only check or skip;
        /// every state returns false.
        /// </summary>
        public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy) {
            switch (mState) {
                case EState.cells: cmdCells(map); cmdEdit(map); break;
                case EState.seeds: cmdSeeds(map); cmdEdit(map); break;
                case EState.play : cmdPlay(map); break;

                default: break;
            }

            if (mClearMap) {
                mClearMap = false;
                clearMap(map);
            }

            // The find-move button toggles: it starts the action when it is absent and removes it
            // when it is running.
            if (mFindMove) {
                mFindMove = false;
                // execute action find moves
                if (map.action.isAction(typeof(AAction_findMove)) == false) {
                    map.action.add(new AAction_findMove());
                }
                else {
                    map.action.remove(typeof(AAction_findMove));
                }
            }

            return false;
        }

        //---------------
        // clearMap
        private void clearMap(AWorldMap map) {
            // Sets each node's active flag to mNodeActive, and removes and deletes every
            // ATreeNode. Cell states and other objects stay as designed.
            for (var y = 0; y < map.height; ++y) {
                for (var x = 0; x < map.width; ++x) {
                    var ptCell = new Point(x, y);
                    if (map.isCorrectPos(ptCell) == false) {
                        continue;
                    }

                    var node = map.getObject(ptCell) as ANode;
                    if (node != null) {
                        node.active = mNodeActive;
                    }

                    var tree = map.getObject(ptCell) as ATreeNode;
                    if (tree != null) {
                        map.removeObject(tree, ptCell);
                        tree.deleted();
                    }
                }
            }
            // The scene's waiting flag is cleared and any win, fail or find-move action is
            // dropped, so the next test play is judged afresh.
            map.changeUp();
            map.scenario.sceneCompletedCancel();
            map.action.remove(typeof(AAction_sceneFails));
            map.action.remove(typeof(AAction_sceneWins));
            map.action.remove(typeof(AAction_findMove));

            if (signal_clearMap != null) {
                signal_clearMap();
            }
        }

        public event eventVoid signal_clearMap;

        //------------------
        private void cmdCells(AWorldMap map) {
            // Ignored without a selection or when the cell is off the map. An empty cell has its
            // enabled state toggled; an occupied cell only jitters the view, so a cell holding an
            // object is never disabled.
            if (mSelectCell.isZero() || (map.isCorrectPos(mSelectCell) == false)) {
                return;
            }

            if (map.isObject(mSelectCell) == false) {
                map.setEnabled(mSelectCell, !map.isEnabled(mSelectCell));
            } else {
                map.effect.jitter();
            }
            mSelectCell = Point.Zero;
        } 

        private void cmdSeeds(AWorldMap map) {
            if (mSelectCell.isZero() || (map.isCorrectPos(mSelectCell) == false)) {
                return;
            }

            // An existing root is removed. An enabled empty cell gets an inactive green root and
            // the tool switches back to cell mode. Anything else jitters the view.
            var root = map.getObject(mSelectCell) as ARootNode;
            if (root != null) {
                map.removeObject(root, mSelectCell);
                root.deleted();
            } else if ((map.isObject(mSelectCell) == false) && map.isEnabled(mSelectCell)) {
                var nodeNext = new ARoot_green();
                map.addObject(nodeNext, mSelectCell);
                nodeNext.active = false;
                slot_clickCells();
            } else {
                map.effect.jitter();
            }

            mSelectCell = Point.Zero;
        }

        private void cmdEdit(AWorldMap map) {
            var valid = false;
            // Roots are subtracted from the enabled cells to count the cells left to grow into.
            // Example: 30 enabled cells with 2 roots gives 28, so play is enabled; 6 roots disable
            // it whatever the count.
            var countRoot = map.countObjectsFromType(typeof(ARootNode));
            var countEnabled = map.countEnabled() - countRoot;
            if ((countRoot >= cRootMin) && (countRoot <= cRootMax) && (countEnabled >= cTreeMin)) {
                valid = true;
            }

            mButLevelPlay.enabled = valid;
        }

        private void cmdPlay(AWorldMap map) {
            var valid = false;
            // Only a finished, full map can be completed: no growth left, every cell filled, 1 to
            // 5 roots and at least 5 trees.
            if ((map.isAvailableGrowrh() == false) && map.isFull()) {
                var countRoot     = map.countObjectsFromType(typeof(ARootNode));
                var countTree     = map.countObjectsFromType(typeof(ATreeNode));
                if ((countRoot >= cRootMin) && (countRoot <= cRootMax) && (countTree >= cTreeMin)) {
                    valid = true;
                }
            }

            mButCompleted.enabled    = valid;
        }

        //---------------------
        // AAction_scene

        public override void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera) {
            mGUI.render(spriteBatch);

            isDeleted();
        }

        public override bool onHandleInput(AInputDevice input, AWorldMap map) {
            if (mGUI.onHandleInput(input)) {
                return true;
            }

            // Outside the two edit modes, touches pass on to other handlers; inside them every
            // touch is consumed.
            if ((mState != EState.cells) && (mState != EState.seeds)) {
                return false;
            }

            var idT = input.touchIndex();
            // With no touch, a released press ends the hold and drops the selection.
            if (idT < 0) {
                if (mPushInput) {
                    mPushInput = false;
                    mSelectCell = Point.Zero;
                }

                return true;
            }

            // The same press is still held, so it selects nothing new.
            if (mPushInput) {
                return true;
            }

            var pt = input.touch(idT);
            // The screen point is mapped to a world position and then to a cell. A touch off the
            // map clears the selection and does not start a hold.
            var ptPosition = map.camera.screenToPosition(pt);
            var ptCell = map.camera.positionToCell(ptPosition);

            mSelectCell = Point.Zero;
            if (map.isCorrectPos(ptCell)) {
                mSelectCell = ptCell;
                mPushInput  = true;
            }

            return true;
        }
    }
}
