/*
 * Loads the global list of web levels with the "glb" command. A reply row must have exactly eight
 * '|'-separated fields, read in the order below, or it is dropped.
 */
using TelteRen.GameTree.Score;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Level.WebLevels {
    public class AWebContainer_global : AWebContainer {
        public AWebContainer_global(ANetworkWeb network) : base(network, "glb") {
        }

        protected override ILevel onCreateLevel(string[] parameters) {
            if (parameters.Length != 8) {
                return null;
            }

            // A non-numeric field makes int.Parse throw a FormatException out of this method.
            int levelID = int.Parse(parameters[0]);
            int totalLike = int.Parse(parameters[1]);
            int totalDislike = int.Parse(parameters[2]);
            int myRate = int.Parse(parameters[3]);
            int totalCountPlay = int.Parse(parameters[4]);
            int myCountPlay = int.Parse(parameters[5]);
            int myStars = int.Parse(parameters[6]);
            string sourceMap = parameters[7];

            return new ALevel(this, levelID, totalLike, totalDislike, myRate, totalCountPlay, myCountPlay, myStars, sourceMap);
        }
    }
}
