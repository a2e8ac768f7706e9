/*
 * Asks the player to rate a level through a message box with like and dislike buttons. The vote is
 * recorded on the level as +1 or -1. signal_completed is raised through slot_exit, which runs when
 * the box exits or at once when the level wants no rating.
 */
using System;
using Obbelia.SystemProgram;
using Obbelia.GUI;
using Microsoft.Xna.Framework;

namespace TelteRen.Level {
    //--------------------------------
    // AVoteRate
    //--------------------------------
    public class AVoteRate {
        //---------------------
        // fields
        
        private readonly ILevel        mLevel;
        private readonly AMessageBox   mBox;

        //-------------------
        // constructors

        public AVoteRate(ILevel level) {
            mLevel = level;
            
            var strQuest = String.Format(Resources.strings.GUI_voteRate_quesVote, level.nameLevel());
            mBox = new       AMessageBox(strQuest, AMessageBox.EType.CUSTOM);
            var but = new AButtonIcon(sprite.gui_icon_like);
            but.signal_click += slot_like;
            mBox.append(but);
            but = new AButtonIcon(sprite.gui_icon_dislike);
            but.signal_click += slot_dislike;
            mBox.append(but);
            mBox.signal_exitScreen += slot_exit;
        }

        //-------------------
        // methods

        public void queryVote() {
            // When the level does not ask for a rating, completion is reported at once and the box
            // is never shown.
            if (mLevel.isCheckRate()) {
                mBox.show();
            }
            else {
                slot_exit();
            }
        }

        //-------------------
        // eventCompleted

        public event eventVoid signal_completed;
 
        //-------------------
        // slots

        void slot_like() {
            mLevel.voteRate(1);
            mBox.exitScreen();
        }

        void slot_dislike() {
            mLevel.voteRate(-1);
            mBox.exitScreen();
        }

        /// <summary>
        /// Subscribed to the box's exit signal in the constructor, and also called directly by
        /// queryVote.
        /// </summary>
        void slot_exit() {
            if (signal_completed != null) {
                signal_completed();
            }
        }
    }
}
