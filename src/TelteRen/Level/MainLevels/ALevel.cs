/*
 * Keeps one built-in level's progress: its open and completed flags, play and win counts and best
 * score, all saved to and restored from a stream. The generic parameter picks the scenario type
 * that creationScenario builds and binds to this level. A finished game reported through
 * levelCompleted counts as a play and is merged into the best score. A win also marks the level
 * completed and asks the parent container to open the next level. Rating queries return zero or
 * false, and voteRate does nothing.
 */
using TelteRen.Factory;
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;

namespace TelteRen.Level.MainLevels {
    public class ALevel<T> : IMemberData, ILevel where T: AScenario, new() {
        /// <summary>
        /// Set by the constructor or by setParent; levelCompleted calls its nextOpenLevel on a win.
        /// </summary>
        private IContainerLevels mParent;

        private int mNumberLevel;
        private int mCountPlay;
        private int mCountWins;

        private bool mLevelOpen;
        private bool mLevelCompleted;

        private AScore mBestScore = AScore.zero;

        public ALevel(IContainerLevels parent, int numberLevel) {
            mParent = parent;
            mNumberLevel = numberLevel;
        }

        public void setParent(IContainerLevels container) {
            mParent = container;
        }

        /// <summary>
        /// This also closes the level, so AMainContainer.resetGame reopens the first level
        /// afterwards to leave one playable.
        /// </summary>
        public void resetGame() {
            mCountWins = 0;
            mCountPlay = 0;
            mBestScore = AScore.zero;
            mLevelCompleted = false;
            mLevelOpen = false;
        }

        public string nameLevel() {
            return string.Format(Resources.strings.GUI_nameLevel, mNumberLevel);
        }

        public string nameLevelShort() {
            return mNumberLevel.ToString();
        }

        public int numberLevel() {
            return mNumberLevel;
        }

        public AScenario creationScenario() {
            // The new() constraint lets each call build a fresh scenario of type T, and init ties
            // that scenario to this level.
            AScenario scenario = new T();
            scenario.init(this);
            return scenario;
        }

        public void levelCompleted(AScore score) {
            if (score.isWins()) {
                mCountWins++;
                mLevelCompleted = true;
                mParent.nextOpenLevel(this);
            }
            // A lost game is merged too, and the level number is stamped on the best score after
            // the merge.
            mBestScore.appendBest(score);
            mBestScore.numberLevel = numberLevel();
            mCountPlay ++;
        }

        public int totalStars() {
            return mBestScore.totalStars;
        }

        public int countWins() {
            return mCountWins;
        }

        public int totalCountPlay() {
            return mCountPlay;
        }

        public int countPlay() {
            // Returns the same counter as totalCountPlay, so for a built-in level the player's
            // play count and the total play count are one value.
            return mCountPlay;
        }

        public int totalLike() {
            return 0;
        }

        public int totalDislike() {
            return 0;
        }

        public bool isCheckRate() {
            return false;
        }

        public int rate() {
            return 0;
        }

        public void voteRate(int vote) {
        }

        public bool isOpenLevel() {
            return mLevelOpen;
        }

        public void openLevel() {
            mLevelOpen = true;
        }

        public bool isCompleted() {
            return mLevelCompleted;
        }

        /// <summary>
        /// The single-letter keys sit in this level's own section, named after its type, inside
        /// the stream AMainContainer saves.
        /// </summary>
        protected override bool onSaveData(IStream stream) {
            stream.writeInteger("w", mCountWins);
            stream.writeInteger("p", mCountPlay);
            stream.writeBoolean("o", mLevelOpen);
            stream.writeBoolean("c", mLevelCompleted);
            mBestScore.saveData(stream);
            return base.onSaveData(stream);
        }

        protected override bool onRestoreData(IStream stream) {
            // Each read falls back to the field's current value, so a key missing from the stream
            // leaves that field unchanged.
            mCountWins = stream.readInteger("w", mCountWins);
            mCountPlay = stream.readInteger("p", mCountPlay);
            mLevelOpen = stream.readBoolean("o", mLevelOpen);
            mLevelCompleted = stream.readBoolean("c", mLevelCompleted);
            mBestScore.restoreData(stream);
            return base.onRestoreData(stream);
        }

        public string sourceMap() {
            return null;
        }

        public float chanceBonusPass() {
            // Grows by one step per win; after 3 wins the chance is roulette_pass + 3 ×
            // roulette_passLevel.
            return ABalanceALL.roulette_pass + countWins() * ABalanceALL.roulette_passLevel;
        }
    }
}
