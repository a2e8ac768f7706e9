/*
 * Runs a level editing session over a given map source. Once the base has made the level, an
 * editor action is added to the map. Clearing the map through that action calls clearStepUndo and
 * controller.score.initScore. Finishing raises signal_completed with the current sourceMap() and
 * then closes the scene. The slow update does nothing, and isStone, isSeeds, isFindMove, isTime
 * and isStars all return false.
 */
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Level.WebLevels {
    public class AScenario_editor : AScenario_base {
        public delegate void eventCompleted(string map);
        public event eventCompleted signal_completed = null;

        private string mSourceMap;

        public AScenario_editor(string sourceMap) : base(true) {
            mSourceMap = sourceMap;
        }

        protected override string onLevelSource() {
            return mSourceMap;
        }

        protected override void onMakeLevel() {
            base.onMakeLevel();

            AAction_levelEditor action = new AAction_levelEditor();
            controller.map.action.add(action);
            action.signal_clearMap += clearStepUndo;
            action.signal_clearMap += controller.score.initScore;
            action.signal_completed += slot_completed;
        }

        protected override void onUpdateSlow(System.TimeSpan gameTime, bool isBusy) {
        }

        private void slot_completed() {
            // Subscribers receive the map before sceneClose runs.
            if (signal_completed != null) signal_completed(sourceMap());
            sceneClose();
        }

        public override bool isStone() {
            return false;
        }

        public override bool isSeeds() {
            return false;
        }

        public override bool isFindMove() {
            return false;
        }

        public override bool isTime() {
            return false;
        }

        public override bool isStars() {
            return false;
        }
    }
}
