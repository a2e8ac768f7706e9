/*
 * Holds the fixed list of built-in levels, numbered 1 to 61 in play order, and drives their
 * unlocking. Only the first level starts open, and each level that reports a win asks this
 * container to open the level after it. The container saves and restores every level in list
 * order, resets them all together and finds the level to play next. Reload, edit, append and
 * delete do no network work and run their completion callback at once.
 */
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;
using System.Collections.Generic;

namespace TelteRen.Level.MainLevels {
    public class AMainContainer : IMemberData, IContainerLevels {
        /// <summary>
        /// The constructor fills this so that index i holds level number i + 1. nextOpenLevel and
        /// actualLevel follow this order.
        /// </summary>
        private readonly List<ILevel> mLevels = new List<ILevel>();

        public AMainContainer() {
            mLevels.Add(new ALevel<AScenario_level1>(this, 1));
            mLevels.Add(new ALevel<AScenario_level2>(this, 2));
            mLevels.Add(new ALevel<AScenario_level3>(this, 3));
            mLevels.Add(new ALevel<AScenario_level4>(this, 4));
            mLevels.Add(new ALevel<AScenario_level5>(this, 5));
            mLevels.Add(new ALevel<AScenario_level6>(this, 6));
            mLevels.Add(new ALevel<AScenario_level7>(this, 7));
            mLevels.Add(new ALevel<AScenario_level8>(this, 8));
            mLevels.Add(new ALevel<AScenario_level9>(this, 9));
            mLevels.Add(new ALevel<AScenario_level10>(this, 10));
            mLevels.Add(new ALevel<AScenario_level11>(this, 11));
            mLevels.Add(new ALevel<AScenario_level12>(this, 12));
            mLevels.Add(new ALevel<AScenario_level13>(this, 13));
            mLevels.Add(new ALevel<AScenario_level14>(this, 14));
            mLevels.Add(new ALevel<AScenario_level15>(this, 15));
            mLevels.Add(new ALevel<AScenario_level16>(this, 16));
            mLevels.Add(new ALevel<AScenario_level17>(this, 17));
            mLevels.Add(new ALevel<AScenario_level18>(this, 18));
            mLevels.Add(new ALevel<AScenario_level19>(this, 19));
            mLevels.Add(new ALevel<AScenario_level20>(this, 20));
            mLevels.Add(new ALevel<AScenario_level21>(this, 21));
            mLevels.Add(new ALevel<AScenario_level22>(this, 22));
            mLevels.Add(new ALevel<AScenario_level23>(this, 23));
            mLevels.Add(new ALevel<AScenario_level24>(this, 24));
            mLevels.Add(new ALevel<AScenario_level25>(this, 25));
            mLevels.Add(new ALevel<AScenario_level26>(this, 26));
            mLevels.Add(new ALevel<AScenario_level27>(this, 27));
            mLevels.Add(new ALevel<AScenario_level28>(this, 28));
            mLevels.Add(new ALevel<AScenario_level29>(this, 29));
            mLevels.Add(new ALevel<AScenario_level30>(this, 30));
            mLevels.Add(new ALevel<AScenario_level31>(this, 31));
            mLevels.Add(new ALevel<AScenario_level32>(this, 32));
            mLevels.Add(new ALevel<AScenario_level33>(this, 33));
            mLevels.Add(new ALevel<AScenario_level34>(this, 34));
            mLevels.Add(new ALevel<AScenario_level35>(this, 35));
            mLevels.Add(new ALevel<AScenario_level36>(this, 36));
            mLevels.Add(new ALevel<AScenario_level37>(this, 37));
            mLevels.Add(new ALevel<AScenario_level38>(this, 38));
            mLevels.Add(new ALevel<AScenario_level39>(this, 39));
            mLevels.Add(new ALevel<AScenario_level40>(this, 40));
            mLevels.Add(new ALevel<AScenario_level41>(this, 41));
            mLevels.Add(new ALevel<AScenario_level42>(this, 42));
            mLevels.Add(new ALevel<AScenario_level43>(this, 43));
            mLevels.Add(new ALevel<AScenario_level44>(this, 44));
            mLevels.Add(new ALevel<AScenario_level45>(this, 45));
            mLevels.Add(new ALevel<AScenario_level46>(this, 46));
            mLevels.Add(new ALevel<AScenario_level47>(this, 47));
            mLevels.Add(new ALevel<AScenario_level48>(this, 48));
            mLevels.Add(new ALevel<AScenario_level49>(this, 49));
            mLevels.Add(new ALevel<AScenario_level50>(this, 50));
            mLevels.Add(new ALevel<AScenario_level51>(this, 51));
            mLevels.Add(new ALevel<AScenario_level52>(this, 52));
            mLevels.Add(new ALevel<AScenario_level53>(this, 53));
            mLevels.Add(new ALevel<AScenario_level54>(this, 54));
            mLevels.Add(new ALevel<AScenario_level55>(this, 55));
            mLevels.Add(new ALevel<AScenario_level56>(this, 56));
            mLevels.Add(new ALevel<AScenario_level57>(this, 57));
            mLevels.Add(new ALevel<AScenario_level58>(this, 58));
            mLevels.Add(new ALevel<AScenario_level59>(this, 59));
            mLevels.Add(new ALevel<AScenario_level60>(this, 60));
            mLevels.Add(new ALevel<AScenario_level61>(this, 61));

            // Only the first level starts open; the others open one by one as the level before
            // each is won.
            mLevels[0].openLevel();
        }

        /// <summary>
        /// Each level writes into a child section of the same stream, named after its type, and
        /// reads back from it.
        /// </summary>
        protected override bool onSaveData(IStream stream) {
            // The container's own data is written before any level, and onRestoreData reads it
            // back in the same order.
            bool retValue = base.onSaveData(stream);

            foreach (ILevel level in mLevels) {
                level.saveData(stream);
            }

            return retValue;
        }

        protected override bool onRestoreData(IStream stream) {
            bool retValue = base.onRestoreData(stream);

            // Restores into the level objects the constructor already built; no level is created
            // or added here.
            foreach (ILevel level in mLevels) {
                level.restoreData(stream);
            }

            return retValue;
        }

        public int count() {
            return mLevels.Count;
        }

        /// <summary>
        /// Counts the levels whose completed flag is set; if levels 1 to 5 have each been won once,
        /// it returns 5.
        /// </summary>
        public int completedCount() {
            int result = 0;
            foreach (ILevel level in mLevels) {
                if (level.isCompleted()) {
                    result++;
                }
            }
            return result;
        }

        public ILevel level(int index) {
            // The index is zero-based, and List throws ArgumentOutOfRangeException for any index
            // outside 0 to count() - 1.
            return mLevels[index];
        }

        public void resetGame() {
            foreach (ILevel level in mLevels) {
                level.resetGame();
            }

            // Each level's resetGame closes it, so without this step no level would be open after
            // a reset.
            mLevels[0].openLevel();
        }

        public void nextOpenLevel(ILevel lvl) {
            // The loop stops one short of the end, so winning the last level opens nothing and i +
            // 1 stays in range. Winning level 3 (index 2) opens level 4 (index 3).
            for (int i = 0, cnt = mLevels.Count - 1; i < cnt; i++) {
                if (mLevels[i] == lvl) {
                    mLevels[i + 1].openLevel();
                }
            }
        }

        public ILevel actualLevel() {
            // Returns the first open level not yet completed, in list order. With levels 1 to 4
            // won and level 5 open, it returns level 5. It returns null once every open level is
            // completed.
            for (int i = 0, cnt = mLevels.Count; i < cnt; i++) {
                ILevel level = mLevels[i];
                if (level.isOpenLevel() && !level.isCompleted()) {
                    return level;
                }
            }
            return null;
        }

        public void reload(Dictionary<string, string> parameters, eventVoid signal_reloadCompleted) {
            // No data is loaded here; the callback, when given, runs before reload returns.
            if (signal_reloadCompleted != null) {
                signal_reloadCompleted();
            }
        }

        public void append(ILevel level, eventVoid signal_appendCompleted) {
            // The new level goes to the end of the list and is not opened here.
            mLevels.Add(level);
            if (signal_appendCompleted != null) {
                signal_appendCompleted();
            }
        }

        public void edit(ILevel level, eventVoid signal_editCompleted) {
            if (signal_editCompleted != null) {
                signal_editCompleted();
            }
        }

        public void delete(ILevel level, eventVoid signal_deleteCompleted) {
            // Removing a level shifts the later ones down one index, which changes which level
            // nextOpenLevel opens after a win.
            mLevels.Remove(level);
            if (signal_deleteCompleted != null) {
                signal_deleteCompleted();
            }
        }
    }
}
