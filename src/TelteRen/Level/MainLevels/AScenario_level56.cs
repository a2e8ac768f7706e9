namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 56. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level56 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#####"
               +"#...#"
               +"..#.."
               +"#$..#"
               +"..#.."
               +"#...#"
               +"#.###";
        }
    }
}
