/*
 * Represents one level fetched from the web service: its id, like and dislike totals, the player's
 * own vote, play counts, best stars and map source. The level is always open and counts as
 * completed once the player has any stars. Finishing a game updates the local counters and stars,
 * then passes the result to the owning container's levelCompleted. Voting adjusts the shown totals
 * locally and then calls the container's voteRate. All fields are saved and restored, including
 * the unadjusted totals used when a vote changes.
 */
using TelteRen.Factory;
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;

namespace TelteRen.Level.WebLevels {
    public class ALevel : IMemberData, ILevel {
        /// <summary>
        /// Null after the parameterless constructor until setParent runs; levelCompleted and
        /// voteRate dereference it.
        /// </summary>
        private AWebContainer mParent;

        private int mNumberLevel;


        private int mTotalLike;
        private int mTotalDislike;
        private int mMyRate;

        private int mTotalCountPlay;
        private int mMyCountPlay;

        private int mMyStars;

        private string mSourceMap;

        /// <summary>
        /// These hold the server totals without the player's own vote. voteRate rebuilds the shown
        /// totals from them, so a changed vote replaces the old one instead of adding to it.
        /// </summary>
        private int mSaveLike;
        private int mSaveDislike;

        /// <summary>
        /// Leaves every field at its default; a level built this way gets its fields from
        /// onRestoreData and its parent from setParent.
        /// </summary>
        public ALevel() {}

        public ALevel(AWebContainer parent, int levelID, int totalLike, int totalDislike, int myRate, int totalCountPlay, int myCountPlay, int myStars, string sourceMap) {
            mParent = parent;

            mNumberLevel = levelID;

            // The player's own vote is folded into the shown totals. With 10 likes from the server
            // and my vote +1, the level shows 11 while mSaveLike keeps 10.
            mTotalLike = totalLike + (myRate > 0 ? myRate : 0);
            mTotalDislike = totalDislike + (myRate < 0 ? myRate : 0);
            mMyRate = myRate;

            mTotalCountPlay = totalCountPlay;
            mMyCountPlay = myCountPlay;

            mMyStars = myStars;

            mSourceMap = sourceMap;

            mSaveLike = totalLike;
            mSaveDislike = totalDislike;
        }

        public void setParent(IContainerLevels container) {
            mParent = container as AWebContainer;
        }

        public void resetGame() {
        }

        public string nameLevel() {
            return string.Format(Resources.strings.GUI_nameWebLevel, mNumberLevel / 1000, mNumberLevel % 1000);
        }

        public string nameLevelShort() {
            // The id is split at the thousands and zero-padded, so id 12034 becomes "012.034";
            // nameLevel passes the same two parts, 12 and 34, to its format string.
            return string.Format("{0:000}.{1:000}", mNumberLevel / 1000, mNumberLevel % 1000);
        }

        public int numberLevel() {
            return mNumberLevel;
        }

        public AScenario creationScenario() {
            AScenario_web scenario = new AScenario_web(mSourceMap);
            scenario.init(this);
            return scenario;
        }

        public void levelCompleted(AScore score) {
            if (score.isWins()) {
                mParent.nextOpenLevel(this);
                // Only a win can change the stars, and only upward: a stored 2 with a 3-star win
                // becomes 3, while a 1-star win leaves 2.
                if (score.totalStars > mMyStars) {
                    mMyStars = score.totalStars;
                }
            }

            mTotalCountPlay ++;
            mMyCountPlay ++;

            mParent.levelCompleted(this, score);
        }

        public int totalStars() {
            return mMyStars;
        }

        public int totalLike() {
            return mTotalLike;
        }

        public int totalDislike() {
            return mTotalDislike;
        }

        public bool isCheckRate() {
            return true;
        }

        public int rate() {
            return mMyRate;
        }

        public void voteRate(int vote) {
            mMyRate = vote;
            if (vote > 0) {
                // Rebuilt from the saved base instead of the current total, so voting +1 twice
                // still shows base + 1.
                mTotalLike = mSaveLike + vote;
                mTotalDislike = mSaveDislike;
            } else if (vote < 0) {
                mTotalLike = mSaveLike;
                mTotalDislike = mSaveDislike + vote;
            } else {
                mTotalLike = mSaveLike;
                mTotalDislike = mSaveDislike;
            }

            mParent.voteRate(this, vote);
        }

        public int countWins() {
            // Always 0, and chanceBonusPass here is a fixed balance value, so wins never change
            // it.
            return 0;
        }

        public int totalCountPlay() {
            return mTotalCountPlay;
        }

        public int countPlay() {
            return mMyCountPlay;
        }

        public bool isOpenLevel() {
            return true;
        }

        public void openLevel() {
        }

        public bool isCompleted() {
            // Any nonzero star count counts as completed. Stars rise only on a win in
            // levelCompleted or come from the server's myStars.
            if (mMyStars != 0) {
                return true;
            }
            return false;
        }

        protected override bool onSaveData(IStream stream) {
            stream.writeInteger("1", mNumberLevel);
            stream.writeInteger("2", mTotalLike);
            stream.writeInteger("3", mTotalDislike);
            stream.writeInteger("4", mMyRate);
            stream.writeInteger("5", mTotalCountPlay);
            stream.writeInteger("6", mMyCountPlay);
            stream.writeInteger("7", mMyStars);
            stream.writeString("8", mSourceMap);
            stream.writeInteger("9", mSaveLike);
            stream.writeInteger("10", mSaveDislike);
            return base.onSaveData(stream);
        }

        protected override bool onRestoreData(IStream stream) {
            // Each default is the field's current value, so a missing key leaves that field
            // unchanged; the keys match those written in onSaveData.
            mNumberLevel = stream.readInteger("1", mNumberLevel);
            mTotalLike = stream.readInteger("2", mTotalLike);
            mTotalDislike = stream.readInteger("3", mTotalDislike);
            mMyRate = stream.readInteger("4", mMyRate);
            mTotalCountPlay = stream.readInteger("5", mTotalCountPlay);
            mMyCountPlay = stream.readInteger("6", mMyCountPlay);
            mMyStars = stream.readInteger("7", mMyStars);
            mSourceMap = stream.readString("8", mSourceMap);
            mSaveLike = stream.readInteger("9", mSaveLike);
            mSaveDislike = stream.readInteger("10", mSaveDislike);
            return base.onRestoreData(stream);
        }

        public string sourceMap() {
            return mSourceMap;
        }

        public float chanceBonusPass() {
            return ABalanceALL.roulette_passLevelWeb;
        }
    }
}
