/*
 * Holds fixed integer tuning values, all prefixed roulette, as static readonly fields, so they are
 * read without an instance and cannot be reassigned after type initialization.
 */
namespace Obbelia
{
    internal class ABalanceALL { 
        
        public readonly static int roulette_passLevelEditor = 300;
        public readonly static int roulette_passLevelWeb = 120;
        public readonly static int roulette_passDay = 50;
        public readonly static int roulette_passLevel = 30;
        public readonly static int roulette_pass = 90;
        public readonly static int roulette_stone = 60;
        public readonly static int roulette_seeds = 40;
        public readonly static int roulette_findMove = 30;

    }
}
