namespace TelteRen.Level.MainLevels {
    /// <summary>
    /// Map for campaign level 33. The pieces are joined into one string before parsing.
    /// </summary>
    public class AScenario_level33 : AScenario_base {
        protected override string onLevelSource() {
            return
                ".##"
               +"#.#"
               +".#."
               +".#."
               +"$.."
               +".#."
               +".#.";
        }
    }
}
