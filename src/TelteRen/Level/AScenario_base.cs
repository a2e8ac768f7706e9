/*
 * Playable scenario that builds the map from a character layout, checks each tick for a win or a
 * loss, and handles the in-game helpers: undoing the last growth step, placing a stone, planting a
 * seed root and running find-move. The helpers draw on counts in controller.dataState. Outside
 * premium mode an empty count opens the store with a buyer that carries the matching private use
 * method as its callback, and that method rechecks the count itself. Stones and seeds go to the
 * cell the player marked by clicking, or else to a random free cell. mCurrentRoot is shared by map
 * building and seeding, so root colours keep cycling.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.MapBackground;
using TelteRen.Factory;
using TelteRen.Applications.Store;
using Obbelia.SystemProgram.Devices;
using Obbelia.Helper;

namespace TelteRen.Level {
    //------------------------------------------
    // AScenario_base
    //------------------------------------------
    /// <summary>
    /// base scenario
    /// </summary>
    public class AScenario_base : AScenario {

        //--------------------
        // fields

        protected readonly List<List<Point>> mStepGrowrh = new List<List<Point>>();

        /// <summary>
        /// Fixed at construction. When true, helpers are never sent to the store and undo is always
        /// offered.
        /// </summary>
        private readonly  bool               mPremium; // play without store
        /// <summary>
        /// Set once undo has been unlocked in this scenario; nothing here clears it.
        /// </summary>
        private           bool               mUseStepUndo;
        /// <summary>
        /// Root type used last. nextRootNode turns it into the next colour, and createMap resets it
        /// to null.
        /// </summary>
        private           Type               mCurrentRoot;

        //-------------------
        // constructors

        public AScenario_base() : this(TelteRen.Balance.ABalance.premium) {
        }

        public AScenario_base(bool premium) {
            mPremium          = premium;
        }

        //--------------------
        // AScenario

        protected override void onMakeLevel() {
            controller.map.background = new AMapBackground_landMount1();

            createMap();
        }

        protected override void onUnmakeLevel() {
        }

        /// <summary>
        /// Reads one layout character per valid cell. '#' disables the cell, '$' places the next
        /// root in the colour cycle, and any other character leaves the cell enabled and empty.
        /// Cells are walked row by row, with x running from map.width down to 0 and points built as
        /// Point(y, x). sourceMap walks in the same order, so its output can be read back here.
        /// When the layout runs out, the remaining cells are left untouched, and extra characters
        /// are ignored.
        /// </summary>
        protected void createMap() {
            mCurrentRoot = null;
            var map    = controller.map;
            var source = onLevelSource();
            // A null layout leaves the map as it is.
            if (source == null) {
                return;
            }

            var indexSource = 0;
            for (var y = 0; y < map.height; ++y) {
                for (var x = map.width; x >= 0; --x) {
                    var pt = new Point(y, x);
                    if (map.isCorrectPos(pt)) {

                        if (indexSource >= source.Length) {
                            return;
                        }

                        // Every visited cell is enabled first, so only '#' ends up disabled.
                        map.setEnabled(pt, true);
                        var c = source[indexSource];
                        switch (c) {
                            case '#': map.setEnabled(pt, false); break;

                            case '$': 
                                mCurrentRoot = nextRootNode(mCurrentRoot);
                                var root = AFactoryStream.creationFromType(mCurrentRoot) as ABaseObject;
                                // If the factory does not return an ABaseObject, a green root is
                                // placed instead.
                                if (root == null) {
                                    root = new ARoot_green();
                                }
                                map.addObject(root, pt);      
                                break;
                        }
                        ++indexSource;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the layout string for the current map: '#' for a disabled cell, '$' for any cell
        /// holding an ARootNode (this overrides '#'), and '.' otherwise. Other objects are not
        /// written. Example: valid cells holding an empty enabled cell, a root and a disabled cell,
        /// in walk order, give ".$#".
        /// </summary>
        protected string sourceMap() {
            var ret = "";
            var map = controller.map;
            for (var y = 0; y < map.height; ++y) {
                for (var x = map.width; x >= 0; --x) {
                    var pt = new Point(y, x);
                    if (map.isCorrectPos(pt)) {
                        var cExport = '.';

                        if (map.isEnabled(pt) == false) {
                                cExport = '#';
                        }
                        
                        var ob = map.getObject(pt);
                        if (ob is ARootNode) {
                            cExport = '$';
                        }
                        
                        ret += cExport;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Default layout of 61 characters, which subclasses override to supply their own. It holds
        /// one '$', so it places one green root.
        /// </summary>
        protected virtual string onLevelSource() {
            return
                "#######" +
                ".####.." +
                "#######" +
                ".#.####" +
                "##$.###" +
                "###.#.#" +
                "##..##." +
                "###.###" +
                "#####";
        }

        /// <summary>
        /// Advances the root colour cycle green, yellow, orange, pink, red, then back to green;
        /// null or any other type starts at green. Example: three '$' cells after a null start give
        /// green, yellow and orange roots.
        /// </summary>
        protected Type nextRootNode(Type type) {
            if (type == null) {
                return typeof(ARoot_green);
            } else if (type == typeof(ARoot_green)) {
                return typeof(ARoot_yellow);
            } else if (type == typeof(ARoot_yellow)) {
                return typeof(ARoot_orange);
            } else if (type == typeof(ARoot_orange)) {
                return typeof(ARoot_pink);
            } else if (type == typeof(ARoot_pink)) {
                return typeof(ARoot_red);
            } else if (type == typeof(ARoot_red)) {
                return typeof(ARoot_green);
            } else {
                return typeof(ARoot_green);
            }
        }

        /// <summary>
        /// The outcome is checked once the map and its actions are idle and no growth is possible.
        /// A full map scores a win and queues the win scene; otherwise the fail scene is queued
        /// with the score. Either way waitSceneCompleted is set, so time stops adding up and the
        /// check does not repeat.
        /// </summary>
        protected override void onUpdateSlow(TimeSpan gameTime, bool isBusy) {
            if (isWaitSceneCompleted()) {
                return;
            }

            controller.score.appendTime(gameTime);

            if (isBusy == false) { 
                var map = controller.map;
                if (map.isAvailableGrowrh() == false) {
                    if (map.isFull()) {
                        controller.score.wins();
                        controller.map.action.add(new AAction_sceneWins());

                        if (map.background != null) {
                            map.background.onLevelWins();
                        }
                    }
                    else {
                        controller.map.action.add(new AAction_sceneFails(controller.score));
                    }
                    waitSceneCompleted();
                }
            }
        }

        /// <summary>
        /// Records the cells of one growth step for undo. The list is copied, so later changes by
        /// the caller do not alter the history.
        /// </summary>
        public override void onStepGrowrh(List<Point> ptCells) {
            var ptAppend = new List<Point>();
            ptAppend.AddRange(ptCells);
            mStepGrowrh.Add(ptAppend);
        }

        /// <summary>
        /// Whether undo is offered: always in premium mode, otherwise only after it has been
        /// unlocked for this scenario.
        /// </summary>
        public override bool isStepUndo() {
            if (mPremium) {
                return true;
            }

            if (mUseStepUndo == false) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Like isStepUndo, but also false while no growth step has been recorded.
        /// </summary>
        public override bool isStepUndoEnabled() {
            if (mPremium) {
                if (mStepGrowrh.Count == 0) {
                    return false;
                }
                return true;
            }

            if ((mStepGrowrh.Count == 0) || (mUseStepUndo == false)) {
                return false;
            }

            return true;
        }

        public override void onStepUndo() {
            stepUndo();
        }

        /// <summary>
        /// Removes the most recent growth step and calls onHideDeleted on each ANode still in its
        /// cells, then plays a sound and tells the score. Nothing happens while the history is
        /// empty or the map reports busy.
        /// </summary>
        private void stepUndo() {
            var c = mStepGrowrh.Count;
            var map = controller.map;
            if ((c == 0) || map.isBusy()) {
                return;
            }

            var i = c - 1; // last element
            var ptCells = mStepGrowrh[i];
            mStepGrowrh.RemoveAt(i);
            foreach (var pt in ptCells) {
                var node = map.getObject(pt) as ANode;
                if (node != null) {
                    node.onHideDeleted();
                }
            }
            gSound.play("rewind");

            controller.score.useStepUndo();
        }

        public void clearStepUndo() {
            mStepGrowrh.Clear();
        }

        /// <summary>
        /// Unlocks undo for this scenario. Outside premium mode with no stored undo, the store is
        /// opened instead, with useStepUndo as the callback.
        /// </summary>
        public override void onUseStepUndo() {
            if (mUseStepUndo) {
                return;
            }

            if (mPremium == false) {
                if (controller.dataState.totalStepUndo < 1) {
                    controller.store(new ABuyer_stepUndo(useStepUndo));
                    return;
                }
            }

            useStepUndo();
        }

        /// <summary>
        /// Spends one undo from the stored count and marks undo unlocked. It does nothing if undo
        /// is already unlocked or the count is zero, which also covers a store callback that came
        /// back with no purchase.
        /// </summary>
        private void useStepUndo() {
            if ((mUseStepUndo == false) && (controller.dataState.totalStepUndo > 0)) {
                mUseStepUndo = true;
                controller.dataState.removeStepUndo(1);
                controller.score.useStepUndo();
            }
        }

        /// <summary>
        /// Outside premium mode an empty stone count opens the store with useStone as the callback;
        /// otherwise the stone is placed at once.
        /// </summary>
        public override void onUseStone() {
            if (mPremium == false) {
                if (controller.dataState.totalStone < 1) {
                    controller.store(new ABuyer_stone(useStone));
                    return;
                }
            }

            useStone();
        }

        /// <summary>
        /// Places one stone and spends one from the count. It stops with nothing spent when the
        /// count is zero, the map is full, or no position is found (Point.Zero).
        /// </summary>
        private void useStone() {
            if (controller.dataState.totalStone < 1) {
                return;
            }
            
            if (controller.map.isFull()) {
                return;
            }

            var pt = getBonusPosition();
            if (pt == Point.Zero) {
                return;
            }

            controller.map.addObject(new AStone(), pt);
            controller.dataState.removeStone(1);
            controller.score.useStone();
        }

        public override void onUseSeeds() {
            if (mPremium == false) {
                if (controller.dataState.totalSeeds < 1) {
                    controller.store(new ABuyer_seeds(useSeeds));
                    return;
                }
            }

            useSeeds();
        }

        /// <summary>
        /// Same checks as useStone, but it plants the next root in the colour cycle, continuing
        /// from the roots placed by createMap.
        /// </summary>
        private void useSeeds() {
            if (controller.dataState.totalSeeds < 1) {
                return;
            }
            
            if (controller.map.isFull()) {
                return;
            }

            var pt = getBonusPosition();
            if (pt == Point.Zero) {
                return;
            }

            mCurrentRoot = nextRootNode(mCurrentRoot);
            var root = AFactoryStream.creationFromType(mCurrentRoot) as ABaseObject;
            if (root == null) {
                root = new ARoot_green();
            }
            controller.map.addObject(root, pt);
            controller.dataState.removeSeeds(1);
            controller.score.useSeeds();
        }

        public override void onStore() {
            controller.store(new ABuyer_products());
        }

        public override bool isStore() {
            if (mPremium == false) {
                return true;
            }
            return false;
        }

        public override bool isTime() {
            return true;
        }

        public override bool isStars() {
            return true;
        }

        public override bool isCoins() {
            if (mPremium == false) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// In premium mode the stone button is hidden once no stones are left, since no store can
        /// refill them; otherwise it is always shown.
        /// </summary>
        public override bool isStone() {
            if (mPremium) {
                if (controller.dataState.totalStone < 1) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as isStone, applied to seeds.
        /// </summary>
        public override bool isSeeds() {
            if (mPremium) {
                if (controller.dataState.totalSeeds < 1) {
                    return false;
                }
            }
            return true;
        }
       
        /// <summary>
        /// Also false while a find-move action is already running.
        /// </summary>
        public override bool isFindMove() {
            if (mPremium) {
                if (controller.dataState.totalFindMove < 1) {
                    return false;
                }
            }
            if (controller.map.action.isAction(typeof(AAction_findMove)) == false) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignored while find-move is running. Outside premium mode an empty count opens the store
        /// with useFindMove as the callback.
        /// </summary>
        public override void onUseFindMove() {
            if (controller.map.action.isAction(typeof(AAction_findMove))) {
                return;
            }

            if (mPremium == false) {
                if (controller.dataState.totalFindMove < 1) {
                    controller.store(new ABuyer_findMove(useFindMove));
                    return;
                }
            }

            useFindMove();
        }

        /// <summary>
        /// Rechecks the count and the running action, because it may also be called back from the
        /// store.
        /// </summary>
        private void useFindMove() {
            if (controller.dataState.totalFindMove < 1) {
                return;
            }

            if (controller.map.action.isAction(typeof(AAction_findMove))) {
                return;
            }

            controller.map.action.add(new AAction_findMove());
            controller.dataState.removeFindMove(1);
            controller.score.useFindMove();
        }

        /// <summary>
        /// Prefers the cell the player marked through the bonus-position action, if that cell is
        /// enabled and empty; otherwise it falls back to a random free cell. Point.Zero means no
        /// position was found.
        /// </summary>
        protected Point getBonusPosition() {
            // select user position
            var a = controller.map.action.findAction(typeof(AAction_bonusPosition)) as AAction_bonusPosition;
            if (a != null) {
                var pt = a.positionCell;
                if ((controller.map.isObject(pt) == false) && controller.map.isEnabled(pt)) {
                    return pt;
                }
            }

            // user not select position -> select random
            return getRandomPosition();
        }

        /// <summary>
        /// Picks uniformly among map.freeCels(), and returns Point.Zero when there are none.
        /// </summary>
        protected Point getRandomPosition() {
            var frees = controller.map.freeCels();
            var helper = ASingleton<AHelper>.instance;

            var c = frees.Count;
            if (c > 0) {
                return frees[helper.random.Next(0, c)];
            }

            return Point.Zero;
        }

        /// <summary>
        /// Marks a cell for the next stone or seed. Clicks already handled elsewhere, or on
        /// disabled or occupied cells, are ignored; otherwise the bonus-position action is created
        /// or moved to the clicked cell.
        /// </summary>
        public override void onClickToCell(Point ptCell, bool treated) {
            if (treated) {
                return;
            }

            if (controller.map.isEnabled(ptCell) == false) {
                return;
            }
            
            // exist object
            if (controller.map.getObject(ptCell) != null) {
                return;
            }

            // help select cell
            var a = controller.map.action.findAction(typeof(AAction_bonusPosition)) as AAction_bonusPosition;
            if (a == null) {
                controller.map.action.add(new AAction_bonusPosition(ptCell));
            } else {
                a.show(ptCell);
            }
        }
    }
}
