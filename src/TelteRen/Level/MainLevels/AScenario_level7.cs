/*
 * Supplies built-in level 7's fixed level source string by overriding onLevelSource from
 * AScenario_base.
 */
namespace TelteRen.Level.MainLevels {
    public class AScenario_level7 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#.##...#.#.##....#.......$.####...#..#...#.#..###..#....#.###";
        }
    }
}
