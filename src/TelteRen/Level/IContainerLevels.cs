using System.Collections.Generic;
using Obbelia.SystemProgram;

namespace TelteRen.Level {
    /// <summary>
    /// A list of levels: the campaign, or one of the web lists filled from the server.
    /// </summary>
    public interface IContainerLevels {
        int count();
        ILevel level(int index);
        void resetGame();
        void nextOpenLevel(ILevel lvl);
        ILevel actualLevel();
        void reload(Dictionary<string, string> parameters, eventVoid signal_reloadCompleted);
        void append(ILevel level, eventVoid signal_appendCompleted);
        void edit(ILevel level, eventVoid signal_editCompleted);
        void delete(ILevel level, eventVoid signal_deleteCompleted);
        bool saveData(IStream stream);
        bool restoreData(IStream stream);
    }
}
