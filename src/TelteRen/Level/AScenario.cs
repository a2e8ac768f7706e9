/*
 * Base scenario that binds one level to a shared IController and drives it. makeLevel stores the
 * controller and links the map back to this scenario. It then queues the help and title actions,
 * resets the score and the completion flags, and calls the onMakeLevel hook before program-wide
 * level setup. unmakeLevel runs onUnmakeLevel first and then drops the controller's references. On
 * each slow tick, updateSlow runs the map's action queue and hands the resulting busy flag to
 * onUpdateSlow. Completion uses two flags: "waiting" is set by a subclass once a result is queued,
 * and after "completed" is set the ticks stop.
 */
using System;
using System.Collections.Generic;
using TelteRen;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.Maps;
using TelteRen.Factory;
using Obbelia.SystemProgram;
using TelteRen.Applications.Store;
using Obbelia.Helper;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Level {
    //------------------------------------------
    // AScenario
    //------------------------------------------
    /// <summary>
    /// base scenario
    /// </summary>
    public class AScenario : IScenario {

        //--------------------
        // fields

        protected IController                                   controller;
        /// <summary>
        /// Set by init. level() and numberLevel() read it, so init must run before makeLevel.
        /// </summary>
        private   ILevel                                        mParentLevel;
        /// <summary>
        /// Once true, updateSlow returns at once. Only sceneCompleted sets it, and nothing in this
        /// class clears it.
        /// </summary>
        private   bool                                          mSceneCompleted;
        /// <summary>
        /// Set when a result has been queued but the scene is not finished yet. isActive reports
        /// false while it is set.
        /// </summary>
        private   bool                                          mWaitSceneCompleted;
        private   bool                                          mSceneClose;

        //--------------------
        /// <summary>
        /// controller for process level
        /// </summary>
        public class IController {
            /// <summary>
            /// Raised by store with the buyer to open a purchase. When nothing is subscribed, the
            /// request is dropped.
            /// </summary>
            public event TelteRen.Applications.Store.eventStore signal_store;

            public IServiceProvider            serviceProvider;
            public AScreenManager              screenManager;
            public AWorldMap                   map;
            public TelteRen.GameTree.Score.AScore score;
            public TelteRen.GameTree.Goal.AGoal goal;
            public ADataState                  dataState;

            public void store(ABuyer buyer) {
                if (signal_store != null) {
                    signal_store(buyer);
                }
            }
        }

        //-------------------
        // constructors

        public AScenario() {}

        //--------------------
        // IScenario

        public void init(ILevel parentLevel) {
            mParentLevel = parentLevel;
        }

        public void makeLevel(IController controller) {
            this.controller           = controller;
            // Lets actions on the map reach this scenario, as the level editor does through
            // map.scenario.
            this.controller.map.scenario = this;
            this.controller.map.action.add(new AAction_helpMatch());
            this.controller.map.action.add(new AAction_messageBox(this.level().nameLevel()));

            // The level number goes into the score before initScore, so the score is set up for
            // this level.
            this.controller.score.numberLevel = mParentLevel.numberLevel();
            this.controller.score.initScore();

            // Both flags are reset before onMakeLevel, so the subclass builds on a fresh, active
            // scene.
            mSceneCompleted  = false;
            mWaitSceneCompleted = false;
            onMakeLevel();

            TelteRen.AProgram.makeLevel(controller);

            GC.Collect();
            controller.screenManager.devices.music.playRepeat("tunguska_electronic_theme");
        }

        protected virtual void onMakeLevel() {
        }

        public void unmakeLevel() {
            // The hook runs first, while the controller still holds its map, score and other
            // references.
            onUnmakeLevel();
            controller.map.action.clear();

            controller.map.scenario = null;

            // After this the controller no longer holds the map, service provider, screen manager,
            // score or goal. updateSlow and the subclass hooks that use them must not run until
            // makeLevel is called again.
            this.controller.map           = null;
            this.controller.serviceProvider  = null;
            this.controller.screenManager = null;
            this.controller.score         = null;
            this.controller.goal          = null;

            GC.Collect();
        }

        protected virtual void onUnmakeLevel() {
        }

        public ILevel level() {
            return mParentLevel;
        }

        public int numberLevel() {
            return mParentLevel.numberLevel();
        }

        public void updateSlow(TimeSpan gameTime) {
            // A completed scene no longer runs map actions or the subclass tick.
            if (mSceneCompleted) {
                return;
            }

            var map = controller.map;
            // The map's own busy state is passed into the action queue, which returns the combined
            // busy state that onUpdateSlow receives.
            var isBusy = map.isBusy();
            isBusy = map.action.execute(gameTime, isBusy);
            onUpdateSlow(gameTime, isBusy);
        }

        public bool isSceneCompleted() {
            return mSceneCompleted;
        }

        public bool isSceneClose() {
            return mSceneClose;
        }

        public void sceneClose() {
            mSceneClose = true;
        }

        public bool isWaitSceneCompleted() {
            return mWaitSceneCompleted;
        }

        public void sceneCompleted() {
            mSceneCompleted = true;
        }

        public void sceneCompletedCancel() {
            // Clears only the waiting flag; a scene marked completed stays completed.
            mWaitSceneCompleted = false;
        }

        protected void waitSceneCompleted() {
            mWaitSceneCompleted = true;
        }

        public void levelCompleted(TelteRen.GameTree.Score.AScore score) {
            mParentLevel.levelCompleted(score);
        }

        protected virtual void onUpdateSlow(TimeSpan gameTime, bool isBusy) {
        }

        /// <summary>
        /// True only when the scene is neither completed nor waiting for its result.
        /// </summary>
        public bool isActive() {
            return !mSceneCompleted && !mWaitSceneCompleted;
        }

        public virtual void onStepGrowrh(List<Point> ptCells) {
        }

        public virtual bool isStepUndo() {
            return false;
        }

        public virtual bool isStepUndoEnabled() {
            return false;
        }

        public virtual void onStepUndo() {
        }

        public virtual void onUseStepUndo() {
        }

        public virtual void onUseStone() {
        }

        public virtual void onUseSeeds() {
        }

        public virtual void onStore() {
        }

        public virtual bool isStore() {
            return false;
        }

        public virtual bool isCoins() {
            return false;
        }

        public virtual bool isStone() {
            return false;
        }

        public virtual bool isSeeds() {
            return false;
        }

        public virtual bool isFindMove() {
            return false;
        }

        public virtual void onUseFindMove() {
        }

        public virtual void onClickToCell(Microsoft.Xna.Framework.Point ptCell, bool treated) {
        }

        public virtual bool isTime() {
            return false;
        }

        public virtual bool isStars() {
            return false;
        }
    }
}
