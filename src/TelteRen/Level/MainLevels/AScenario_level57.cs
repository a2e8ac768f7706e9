namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 57. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level57 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#####"
               +"#...."
               +"#$..."
               +"....#"
               +"...#.";
        }
    }
}
