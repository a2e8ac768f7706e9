/*
 * Supplies built-in level 2's fixed level source string by overriding onLevelSource from
 * AScenario_base.
 */
namespace TelteRen.Level.MainLevels {
    public class AScenario_level2 : AScenario_base {
        protected override string onLevelSource() {
            return
                "########..####.#.####...###...#.######$.#######.######.######";
        }
    }
}
