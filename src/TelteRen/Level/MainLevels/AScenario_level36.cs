namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 36. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level36 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#.#.#"
               +"#.#.#"
               +"#.#$."
               +"#..#."
               +".#..."
               +"#..#."
               +"#..#.";
        }
    }
}
