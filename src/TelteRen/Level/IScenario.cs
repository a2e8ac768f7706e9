using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace TelteRen.Level {
    /// <summary>
    /// The rules of the level in play, as the board's input and the HUD reach them.
    /// </summary>
    public interface IScenario {
        ILevel level();
        bool isActive();
        void sceneCompleted();
        void sceneCompletedCancel();
        void onStepGrowrh(List<Point> ptCells);
        void onClickToCell(Point ptCell, bool treated);
        bool isStepUndo();
        bool isStepUndoEnabled();
        void onStepUndo();
        void onUseStepUndo();
        void onUseStone();
        void onUseSeeds();
        void onUseFindMove();
        void onStore();
        bool isStore();
        bool isCoins();
        bool isStone();
        bool isSeeds();
        bool isFindMove();
        bool isTime();
        bool isStars();
    }
}
