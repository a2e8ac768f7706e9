/*
 * Level entry for a user-built level. It creates the editor scenario from its stored layout, keeps
 * the layout that scenario reports when finished, and passes itself on through signal_completed.
 * Its statistics and rating queries return fixed values, and saving and restoring report success
 * without touching the stream.
 */
using System;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;

namespace TelteRen.Level.WebLevels {
    //------------------------------------------
    // ALevel_editor - Web level
    //------------------------------------------
    public class ALevel_editor : ILevel {
        //-------------------
        // types

        public delegate void eventCompleted(ALevel_editor level);

        public event eventCompleted      signal_completed;

        //---------------------
        // fields
        private int                      mNumberLevel;
        /// <summary>
        /// Layout handed to each new editor scenario, and replaced when an editor completes. It is
        /// null after the parameterless constructor.
        /// </summary>
        private string                   mSourceMap;

        //-------------------
        // constructors

        public ALevel_editor() : this(0, 0, null) {
        }

        /// <summary>
        /// creatorID is taken but not stored.
        /// </summary>
        public ALevel_editor(int numberLevel, int creatorID, string sourceMap) {
            mNumberLevel = numberLevel;
            mSourceMap   = sourceMap;
        }

        //---------------------
        // ILevel - Creation Level

        public void setParent(IContainerLevels container) {
        }

        public void resetGame() {
        }

        public string nameLevel() {
            // Numbers above zero are split into thousands and remainder. For example, 12345 gives
            // 12 and 345, which the short name shows as 012.345; zero or less gives the new-level
            // name.
            if (mNumberLevel > 0) {
                return String.Format(Resources.strings.GUI_nameWebLevel, mNumberLevel / 1000, mNumberLevel % 1000);
            }
            return Resources.strings.GUI_nameNewLevel;
        }

        public string nameLevelShort() {
            if (mNumberLevel > 0) {
                return String.Format("{0:000}.{1:000}", mNumberLevel / 1000, mNumberLevel % 1000);
            }
            return Resources.strings.GUI_nameNewLevel;
        }
        public int numberLevel() {
            return mNumberLevel;
        }

        /// <summary>
        /// Each call builds a fresh editor scenario bound to this level. Its completion stores the
        /// reported layout before signal_completed is raised.
        /// </summary>
        public AScenario creationScenario() {
            var sc    = new AScenario_editor(mSourceMap);
            sc.init(this);
            sc.signal_completed += slot_completed;
            
            return sc;
        }

        void slot_completed(string map) {
            mSourceMap = map;
            if (signal_completed != null) {
                signal_completed(this);
            }
        }

        //------------------
        // ILevel - Completed Level

        public void levelCompleted(AScore score) {
        }

        public int totalStars() {
            return 0;
        }

        public int countWins() {
            return 0;
        }

        public int totalCountPlay() {
            return 0;
        }

        public int countPlay() {
            return 0;
        }

        public int totalLike() {
            return 0;
        }

        public int totalDislike() {
            return 0;
        }

        /// <summary>
        /// Always false, so AVoteRate.queryVote skips the rating box and completes at once.
        /// </summary>
        public bool isCheckRate() {
            return false;
        }

        public int rate() {
            return 0;
        }

        public void voteRate(int vote) {
        }

        public bool isOpenLevel() {
            return true;
        }

        public void openLevel() {
        }

        public bool isCompleted() {
            return true;
        }

        /// <summary>
        /// Nothing is written or read; both methods report success.
        /// </summary>
        public bool saveData(IStream stream) {
            return true;
        }

        public bool restoreData(IStream stream) {
            return true;
        }

        public string sourceMap() {
            return mSourceMap;
        }

        public float chanceBonusPass() {
            return ABalanceALL.roulette_passLevelEditor;
        }
    }
}
