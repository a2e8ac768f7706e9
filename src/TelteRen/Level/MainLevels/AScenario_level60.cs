namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 60. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level60 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#####"
               +".#..#"
               +"#...."
               +"..$.."
               +"#...."
               +".#..#"
               +"#####";
        }
    }
}
