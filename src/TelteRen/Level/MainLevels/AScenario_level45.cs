namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 45. The pieces are joined into one string, so the line breaks do not
    /// reach the parser.
    /// </summary>
    public class AScenario_level45 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#..#.."
               +"#..#.."
               +"#...."
               +"#..#.."
               +".##$##"
               +"..#..#"
               +"..#..#";
        }
    }
}
