namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for the scenario named level 32. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level32 : AScenario_base {
        protected override string onLevelSource() {
            return
                "##..#"
               +"#..##"
               +"#.#.."
               +"#.##."
               +"#$#..."
               +"#.##."
               +".#.##";
        }
    }
}
