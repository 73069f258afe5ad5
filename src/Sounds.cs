/*
 * Holds fixed sound event IDs in two sets: a regular set and a coolCooler set, which repeats the
 * same eight events and adds gold and black powerup cues.
 */
namespace Cooler
{
    using RoR2;
    using UnityEngine;
    
    class Sounds
    {
        /// <summary>
        /// Eight regular cues, one per event: kill, damage, attack, heavy damage, boss kill, death,
        /// skill and encounter.
        /// </summary>
        public static readonly uint Play_Cooler_Kill = 262501915;
        public static readonly uint Play_Cooler_DMG = 607287669;
        public static readonly uint Play_Cooler_ATK = 658061819;
        public static readonly uint Play_Cooler_HeavyDMG = 676387900;
        public static readonly uint Play_Cooler_BossKill = 1658539900;
        public static readonly uint Play_Cooler_Death = 3054641687;
        public static readonly uint Play_Cooler_Skill = 4189334778;
        public static readonly uint Play_Cooler_Encounter = 4199602998;
        /// <summary>
        /// The same eight events in another order, plus Powerup_Gold and Powerup_Black, which have
        /// no regular counterpart.
        /// </summary>
        public static readonly uint Play_coolCooler_Death = 613831040;
        public static readonly uint Play_coolCooler_Encounter = 634725429;
        public static readonly uint Play_coolCooler_Kill = 1930981858;
        public static readonly uint Play_coolCooler_Skill = 1061160481;
        public static readonly uint Play_coolCooler_HeavyDMG = 1951663169;
        public static readonly uint Play_coolCooler_DMG = 2859962586;
        public static readonly uint Play_coolCooler_Powerup_Gold = 3134299427;
        public static readonly uint Play_coolCooler_ATK = 3211748204;
        public static readonly uint Play_coolCooler_BossKill = 3887990153;
        public static readonly uint Play_coolCooler_Powerup_Black = 4229019254;
    }
}
