/*
 * Supplies built-in level 14's fixed level source string by overriding onLevelSource from
 * AScenario_base.
 */
namespace TelteRen.Level.MainLevels {
    public class AScenario_level14 : AScenario_base {
        protected override string onLevelSource() {
            return
                "##..##...###.#...##.#..#.#.$#####$.#.#..#.##...#.###...##..##";
        }
    }
}
