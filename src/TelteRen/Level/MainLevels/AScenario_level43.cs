/*
 * Supplies built-in level 43's fixed level source string through onLevelSource; its explicit
 * constructor body is empty.
 */
using Obbelia;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Level.MainLevels
{
  public class AScenario_level43 : AScenario_base
  {
    protected override string onLevelSource()
    { return ".#...#.......#....#.#.#..###$.#...##.##$##..#.#.....#.##...##"; }

    public AScenario_level43()
    {
    }
  }
}
