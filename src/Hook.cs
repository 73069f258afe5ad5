using R2API;
using RoR2;
using R2API.Networking;
using R2API.Networking.Interfaces;
using EntityStates;

namespace Cooler
{
    class Hook
    {
        // The Mod Status Hooks
        internal static void Hooks()
        {
            // Subscribing twice would run the handler twice per stat recalculation, so call this
            // once.
            RecalculateStatsAPI.GetStatCoefficients += RecalculateStatsAPI_GetStatCoefficients;


        }
        // Kept as placeholders to add in when needed

        internal static void RecalculateStatsAPI_GetStatCoefficients(CharacterBody sender, RecalculateStatsAPI.StatHookEventArgs args)
        {

        }
    }
}
