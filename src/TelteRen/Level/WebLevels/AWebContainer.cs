/*
 * Keeps a list of levels loaded from the web service and lets callers ask for a reload with a
 * completion callback. One command object, named by the constructor's argument, is sent per
 * reload. Callbacks queue in mEvents while it runs, and all of them fire once a reply or an error
 * arrives. A reply is parsed row by row into levels through onCreateLevel, which subclasses
 * override to match their row format. Levels are saved one per child stream and rebuilt through
 * AFactoryStream on restore, and finished games and votes go out as separate commands with no
 * reply handler.
 */
using TelteRen.Factory;
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.SystemProgram.Devices.WEB;
using System.Collections.Generic;

namespace TelteRen.Level.WebLevels {
    public class AWebContainer : IMemberData, IContainerLevels {
        protected readonly ANetworkWeb mNetwork;

        /// <summary>
        /// Reused for every reload; its isExecute state keeps a second request from being sent
        /// while one is running.
        /// </summary>
        private readonly AWebCommand mCommand;
        /// <summary>
        /// Holds the callbacks waiting for the running reload; it is emptied each time callEvents
        /// runs.
        /// </summary>
        private readonly List<eventVoid> mEvents = new List<eventVoid>();
        private readonly List<ILevel> mLevels = new List<ILevel>();

        public AWebContainer(ANetworkWeb network, string command) {
            mNetwork = network;

            mCommand = new AWebCommand(command);
            mCommand.signal_completed += slot_completed;
            mCommand.signal_error += slot_error;
        }

        private void slot_error(string error, AQuery query) {
            // Waiting callers are released on failure too, and the level list is left unchanged.
            callEvents();
        }

        private void slot_completed(AQuery query) {
            AWebParameters parameters = mCommand.result;
            if (parameters != null) {
                // Only an "OK" status replaces the list; otherwise the parsed rows are added after
                // the levels already held.
                if (parameters.keyString("status", string.Empty) == "OK") {
                    mLevels.Clear();
                }
                int countLevel = parameters.keyInteger("count", 0);
                for (int i = 0; i < countLevel; i++) {
                    // Rows sit under the keys "0" to count - 1, with fields split on '|'. A
                    // missing key gives "", which splits into a single field and fails the
                    // subclass's length check.
                    string[] args = parameters.keyString(i.ToString(), string.Empty).Split('|');
                    // Rows the subclass rejects come back null and are skipped.
                    ILevel level = onCreateLevel(args);
                    if (level != null) {
                        mLevels.Add(level);
                    }
                }
            }

            callEvents();
        }

        /// <summary>
        /// Callbacks run in the order they were queued. The queue is emptied first, so a callback
        /// that calls reload queues its own callback for the next reply.
        /// </summary>
        private void callEvents() {
            eventVoid[] events = mEvents.ToArray();
            mEvents.Clear();
            foreach (eventVoid signal in events) {
                signal();
            }
        }

        /// <summary>
        /// Builds a level from one reply row. This base version yields no level for any row, so
        /// only subclasses that override it fill the list.
        /// </summary>
        protected virtual ILevel onCreateLevel(string[] parameters) {
            if (parameters.Length != 6) {
                return null;
            }

            int numberLevel = int.Parse(parameters[0]);
            int totalLike = int.Parse(parameters[1]);
            int totalDislike = int.Parse(parameters[2]);
            int myRate = int.Parse(parameters[3]);
            int totalCountPlay = int.Parse(parameters[4]);
            string sourceMap = parameters[5];

            return null;
        }

        protected override bool onSaveData(IStream stream) {
            foreach (ILevel level in mLevels) {
                // Each level gets its own child stream, so onRestoreData can rebuild one level per
                // child.
                IStream child = stream.creationChild();
                level.saveData(child);
            }
            return true;
        }

        protected override bool onRestoreData(IStream stream) {
            foreach (IStream child in stream.getChilds()) {
                // The factory builds each object from its child's data. Anything that is not an
                // ILevel is skipped, and each level is appended after those already held.
                ILevel level = AFactoryStream.creationFromStream(child) as ILevel;
                if (level != null) {
                    // The parent is not part of the saved data, so it is linked here.
                    level.setParent(this);
                    mLevels.Add(level);
                }
            }
            return true;
        }

        public int count() {
            return mLevels.Count;
        }

        public ILevel level(int index) {
            return mLevels[index];
        }

        /// <summary>
        /// Opens the first level again; an empty list (not loaded yet) has none to open.
        /// </summary>
        public void resetGame() {
            foreach (ILevel level in mLevels) {
                level.resetGame();
            }

            if (mLevels.Count > 0) mLevels[0].openLevel();
        }

        public void nextOpenLevel(ILevel lvl) {
            // The loop stops before the last index, so i + 1 stays in range and the last level
            // opens nothing.
            for (int i = 0, cnt = mLevels.Count - 1; i < cnt; i++) {
                if (mLevels[i] == lvl) {
                    mLevels[i + 1].openLevel();
                }
            }
        }

        public ILevel actualLevel() {
            for (int i = 0, cnt = mLevels.Count; i < cnt; i++) {
                ILevel level = mLevels[i];
                if (level.isOpenLevel() && !level.isCompleted()) {
                    return level;
                }
            }
            return null;
        }

        public void reload(Dictionary<string, string> parameters, eventVoid signal_reloadCompleted) {
            // The same delegate queued twice fires only once.
            if (!mEvents.Contains(signal_reloadCompleted)) {
                mEvents.Add(signal_reloadCompleted);
            }

            // A reload requested while one is running only queues its callback; that reply serves
            // it, and these parameters are not added.
            if (!mCommand.isExecute()) {
                if (parameters != null) {
                    foreach (string key in parameters.Keys) {
                        mCommand.parameters.addString(key, parameters[key]);
                    }
                }

                mNetwork.send(mCommand);
            }
        }

        public virtual void append(ILevel level, eventVoid signal_appendCompleted) {
            mLevels.Add(level);
            if (signal_appendCompleted != null) {
                signal_appendCompleted();
            }
        }

        public virtual void edit(ILevel level, eventVoid signal_editCompleted) {
            if (signal_editCompleted != null) {
                signal_editCompleted();
            }
        }

        public virtual void delete(ILevel level, eventVoid signal_deleteCompleted) {
            mLevels.Remove(level);
            if (signal_deleteCompleted != null) {
                signal_deleteCompleted();
            }
        }

        public virtual void levelCompleted(ILevel level, AScore score) {
            AWebCommand command = new AWebCommand("sap");
            command.parameters.addInteger("lid", level.numberLevel());
            command.parameters.addInteger("find", score.totalFindMove);
            command.parameters.addInteger("score", score.totalScore);
            command.parameters.addInteger("seeds", score.totalSeeds);
            command.parameters.addInteger("stars", score.totalStars);
            command.parameters.addInteger("undo", score.totalStepUndo);
            command.parameters.addInteger("stone", score.totalStone);
            // Elapsed time is sent as whole milliseconds, so 1 min 5.25 s goes out as 65250.
            command.parameters.addInteger("time", (int)score.totalTime.TotalMilliseconds);
            command.parameters.addInteger("wins", score.isWins() ? 1 : 0);
            command.parameters.addInteger("fails", score.isFails() ? 1 : 0);

            // No completion or error handler is attached to this command.
            mNetwork.send(command);
        }

        public virtual void voteRate(ILevel level, int vote) {
            AWebCommand command = new AWebCommand("vot");
            command.parameters.addInteger("lid", level.numberLevel());
            command.parameters.addInteger("vote", vote);

            mNetwork.send(command);
        }
    }
}
