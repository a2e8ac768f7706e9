namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 51. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level51 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#..#..."
               +"....##."
               +"#....#."
               +"...#$.."
               +".#....#"
               +".##....";
        }
    }
}
