/*
 * Three projectile skill states built on BaseEventProjectileState, each setting its prefab,
 * animation, sound and damage fields in OnEnter before base.OnEnter runs. Wrath also counts its
 * shots and aims each one at its own muzzle child.
 */
namespace Cooler
{
    using DBZUtils;
    using RoR2;
    using UnityEngine;

    class Special : BaseEventProjectileState
    {
        public override void OnEnter()
        {
            projectilePrefab = DBZUtils.Prefabs.supernovaProjectile;

            animationStateName = "Supernova";
            playbackRateParam = "";
            soundID = 0u;

            base.OnEnter();
        }
    }
    class Revenge : BaseEventProjectileState
    {
        public override void OnEnter()
        {
            projectilePrefab = DBZUtils.Prefabs.sunBallProjectile;
            animationStateName = "Revenge";
            playbackRateParam = "";
            soundID = 0u;
            damageCoefficient = 22f;
            base.OnEnter();
        }
    }
    class Wrath : BaseEventProjectileState
    {
        /// <summary>
        /// Counts shots fired by this state instance; it starts at 0, so the first FireProjectile
        /// call sees 1.
        /// </summary>
        int fireCount = 0;
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            SetExecutableSkills(-2);
        }
        public override void OnEnter()
        {
            projectilePrefab = Prefabs.wrathBallProjectile;
            animationStateName = "DivineWrath";
            playbackRateParam = "";
            soundID = 0u;
            damageCoefficient = 16f;
            duration = 3.3f;
            base.OnEnter();
        }
        protected override void FireProjectile()
        {
            fireCount++;
            string spawnString = "";
            // Shot 1 uses "sphereMuzzle"; any later shot n uses "sphereMuzzle" + n, so the second
            // shot gives "sphereMuzzle2".
            if (fireCount > 1)
            {
                spawnString = "sphereMuzzle" + fireCount;
                muzzleChildName = spawnString;
                // parentName is written on the prefab itself rather than on a spawned copy, so it
                // has to be set again on every shot before base.FireProjectile runs.
                projectilePrefab.GetComponent<DBZUtils.SphereProjectileController>().parentName = spawnString;
            }
            else
            {
                spawnString = "sphereMuzzle";
                muzzleChildName = spawnString;
                projectilePrefab.GetComponent<DBZUtils.SphereProjectileController>().parentName = spawnString;
            }
            base.FireProjectile();
        }
    }
}
