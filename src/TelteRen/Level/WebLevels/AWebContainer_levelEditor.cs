/*
 * Lists the player's editable levels, fetched with the "lve" command from rows of three fields.
 * Adding, editing and deleting go to the server as separate requests. The caller's callback rides
 * in each request's userData and runs when that request completes or fails. Finished games are not
 * reported.
 */
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.SystemProgram.Devices.WEB;

namespace TelteRen.Level.WebLevels {
    public class AWebContainer_levelEditor : AWebContainer {

        public AWebContainer_levelEditor(ANetworkWeb network) : base(network, "lve") {
        }

        protected override ILevel onCreateLevel(string[] parameters) {
            // A row needs exactly three fields, in the order id, creator id, map; other rows are
            // dropped.
            if (parameters.Length != 3) {
                return null;
            }

            int levelID = int.Parse(parameters[0]);
            int creatorID = int.Parse(parameters[1]);
            string sourceMap = parameters[2];

            return new ALevel_editor(levelID, creatorID, sourceMap);
        }
        
        public override void append(ILevel level, eventVoid signal_appendCompleted) {
            string sourceMap = level.sourceMap();
            // A level without a map is only added locally, through the base list.
            if (sourceMap == null) {
                base.append(level, signal_appendCompleted);
                return;
            }
            AWebCommand query = new AWebCommand("add");
            query.parameters.addString("map", sourceMap);
            // The level itself is not added to the local list here; only the callback is carried,
            // to be run by slot_completed or slot_error.
            query.userData = signal_appendCompleted;
            query.signal_completed += slot_completed;
            query.signal_error += slot_error;
            mNetwork.send(query);
        }

        /// <summary>
        /// A level with no map is left as it is locally. Otherwise the server request carries the
        /// map and the level id as "lid".
        /// </summary>
        public override void edit(ILevel level, eventVoid signal_editCompleted) {
            string sourceMap = level.sourceMap();
            if (sourceMap == null) {
                base.edit(level, signal_editCompleted);
                return;
            }
            AWebCommand query = new AWebCommand("edt");
            query.parameters.addString("map", sourceMap);
            query.parameters.addInteger("lid", level.numberLevel());
            query.userData = signal_editCompleted;
            query.signal_completed += slot_completed;
            query.signal_error += slot_error;
            mNetwork.send(query);
        }

        public override void delete(ILevel level, eventVoid signal_deleteCompleted) {
            // Unlike append and edit, deleting always sends a server request and leaves the local
            // list as it is.
            AWebCommand query = new AWebCommand("del");
            query.parameters.addInteger("lid", level.numberLevel());
            query.userData = signal_deleteCompleted;
            query.signal_completed += slot_completed;
            query.signal_error += slot_error;
            mNetwork.send(query);
        }

        /// <summary>
        /// These handlers are attached to each add, edt and del request, so they receive those
        /// replies, not the base container's reload handlers.
        /// </summary>
        private void slot_completed(AQuery query) {
            AWebCommand command = query as AWebCommand;
            if (command == null) {
                return;
            }
            eventVoid signal = command.userData as eventVoid;
            if (signal != null) {
                signal();
            }
        }

        private void slot_error(string error, AQuery query) {
            AWebCommand command = query as AWebCommand;
            if (command == null) {
                return;
            }
            eventVoid signal = command.userData as eventVoid;
            if (signal != null) {
                // On failure the caller's callback runs just as on success.
                signal();
            }
        }

        public override void levelCompleted(ILevel level, AScore score) {
        }
    }
}
