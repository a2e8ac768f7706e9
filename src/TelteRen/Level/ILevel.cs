using TelteRen.GameTree.Score;
using Obbelia.SystemProgram;

namespace TelteRen.Level {
    /// <summary>
    /// A playable level of one of the lists: campaign, web or the player's own maps.
    /// </summary>
    public interface ILevel {
        void setParent(IContainerLevels container);
        void resetGame();
        string nameLevel();
        string nameLevelShort();
        int numberLevel();
        AScenario creationScenario();
        void levelCompleted(AScore score);
        int totalStars();
        int totalCountPlay();
        int countPlay();
        int totalLike();
        int totalDislike();
        bool isCheckRate();
        int rate();
        void voteRate(int vote);
        bool isOpenLevel();
        void openLevel();
        bool isCompleted();
        bool saveData(IStream stream);
        bool restoreData(IStream stream);
        /// <summary>
        /// The level's map string, or null for a level that has none of its own.
        /// </summary>
        string sourceMap();
        /// <summary>
        /// Weight of "no bonus" on the roulette after this level.
        /// </summary>
        float chanceBonusPass();
    }
}
