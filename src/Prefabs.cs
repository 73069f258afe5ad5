/*
 * Clones the shared revenge ball into Wrath's own registered projectile, so Wrath's per-shot
 * parentName writes leave the original prefab untouched.
 */
namespace Cooler
{
    using R2API;
    using UnityEngine;

    class Prefabs
    {
        internal static GameObject wrathBallProjectile;
        internal static void CreatePrefabs()
        {
            wrathBallProjectile = PrefabAPI.InstantiateClone(DBZUtils.Prefabs.revengeBallProjectile, "WrathBallProjectile", true);
            R2API.ContentAddition.AddProjectile(wrathBallProjectile);
        }

    }
}
