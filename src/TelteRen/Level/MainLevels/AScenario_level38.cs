namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 38. The pieces are joined into one string, so the line breaks do not
    /// reach the parser.
    /// </summary>
    public class AScenario_level38 : AScenario_base {
        protected override string onLevelSource() {
            return
                "#..#..#"
               +"#..#..#"
               +"#..#..."
               +"#..#.."
               +"#.$...."
               +"#..#.."
               +"#..#..#";
        }
    }
}
