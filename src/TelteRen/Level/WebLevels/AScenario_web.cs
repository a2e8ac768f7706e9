/*
 * Plays a web level by returning, from onLevelSource, the map source given at construction.
 */
using Obbelia;

namespace TelteRen.Level.WebLevels {
    public class AScenario_web : AScenario_base {
        private readonly string mSourceMap;

        public AScenario_web(string sourceMap) {
            mSourceMap = sourceMap;
        }

        protected override string onLevelSource() {
            return mSourceMap;
        }
    }
}
