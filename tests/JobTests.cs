/*
 * Tests that load the plug-in once, then check what it registered: sound bank, projectile,
 * language tokens, entity states, stat hook, survivor catalog, bodies and saved config. The static
 * class Plugin holds the shared load: its static constructor runs before the first Body or
 * Survivor call, so every test sees the same registrations whatever order they run in. Helpers
 * find bodies and survivors by name and read a body's loadout tokens. UseSpecial drives a body's
 * special through its state machine and returns only the projectiles that use spawned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using DBZUtils;
using R2API;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using Xunit;

namespace Cooler.Tests
{
    // The plug-in, loaded once per test run as the loader loads it, into a fresh config folder
    // where the black form's config was saved beforehand.
    static class Plugin
    {
        /// <summary>
        /// Runs once, before any Plugin member is first used. The config path, folder and black
        /// form file must exist before MainPlugin is added, or the plug-in would not find the black
        /// settings. A new Guid folder keeps config files from earlier runs out of the test.
        /// </summary>
        static Plugin()
        {
            Paths.ConfigPath = Path.Combine(Path.GetTempPath(), "cooler-tests-" + Guid.NewGuid());
            Directory.CreateDirectory(Paths.ConfigPath);
            File.WriteAllText(Path.Combine(Paths.ConfigPath, "blackoler.cfg"), "[Powerup: Stat Multiplier]\nMultiplier = 4\n\n[Hidden Survivor]\nHidden = false\n");
            new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();
        }

        public static CharacterBody Body(string name)
        {
            // Single throws when no body or more than one body has this name, so a missing or
            // duplicated registration fails the calling test.
            return ContentAddition.bodies.Single(body => body.name == name).GetComponent<CharacterBody>();
        }

        public static SurvivorDef Survivor(string bodyName)
        {
            // Survivors are matched through their body prefab's name, so this takes the same name
            // as Body.
            return ContentAddition.survivorDefs.Single(survivor => survivor.bodyPrefab.name == bodyName);
        }

        // The name tokens of primary, secondary, its switch, utility, special and its switch.
        public static string[] Loadout(CharacterBody body)
        {
            // Index 1 of each switch list is the alternate skill. The secondary list has no null
            // guard, so every body passed in needs one. A missing special list makes the last
            // entry null instead.
            var locator = body.GetComponent<SkillLocator>();
            var switches = body.GetComponent<SkillSwitchBehaviour>();
            return new[]
            {
                locator.primary.skillDef.skillNameToken, locator.secondary.skillDef.skillNameToken, switches.secondarySkillDefList[1].skillNameToken,
                locator.utility.skillDef.skillNameToken, locator.special.skillDef.skillNameToken, switches.specialSkillDefList?[1].skillNameToken
            };
        }
    }

    public class JobTests
    {
        [Fact]
        public void PluginLoadRegistersBankProjectileTokensStatesHookAndCatalog()
        {
            // Only called so the static constructor loads the plug-in. The returned body is not
            // used.
            Plugin.Body("Cooler (4th Form)Body"); // loads the plug-in
            var bank = new MemoryStream();
            // The embedded bank is copied into memory so its bytes can be compared with the single
            // bank the plug-in registered.
            typeof(MainPlugin).Assembly.GetManifestResourceStream("Cooler.Cooler.bnk").CopyTo(bank);
            Assert.Equal(bank.ToArray(), Assert.Single(SoundAPI.SoundBanks));
            Assert.Equal("WrathBallProjectile", Assert.Single(ContentAddition.projectiles).name);
            Assert.Equal("Death Crasher", LanguageAPI.tokens["COOLER_DC"]);
            Assert.Equal("Sauzer Blades", LanguageAPI.tokens["COOLERBLACK_BLADE"]);
            // Sequence equality checks order as well, so the states must be registered in exactly
            // this order.
            Assert.Equal(new[] { "Secondary", "Special", "CharacterMain", "Revenge", "Wrath" }, ContentAddition.entityStates.Select(state => state.Name));
            Assert.Single(RecalculateStatsAPI.statHooks);
            Assert.Equal(new[] { "COOLER_NAME", "Cooler (4th Form)2_NAME", "Cooler (4th Form)3_NAME", "Cooler (4th Form)4_NAME" }, DBZSurvivorCatalog.dbzSurvivorDefs.Keys);
        }

        [Fact]
        public void BaseSurvivorHasItsStatsTokensLoadoutHitboxesAndDefaultConfig()
        {
            CharacterBody body = Plugin.Body("Cooler (4th Form)Body");
            SurvivorDef survivor = Plugin.Survivor(body.name);
            // In order: max health, health per level, regen, damage, armor, crit and move speed.
            Assert.Equal(new[] { 110f, 33f, 1.5f, 12f, 20f, 1f, 7f }, new[] { body.baseMaxHealth, body.levelMaxHealth, body.baseRegen, body.baseDamage, body.baseArmor, body.baseCrit, body.baseMoveSpeed });
            Assert.Equal("Cooler (4th Form)", LanguageAPI.tokens[body.baseNameToken]);
            Assert.Equal("COOLER_SUBTITLE", body.subtitleNameToken);
            Assert.Contains("Supreme Master", LanguageAPI.tokens[survivor.outroFlavorToken]);
            Assert.Equal(16f, survivor.desiredSortPosition);
            Assert.False(survivor.hidden);
            Assert.Equal(typeof(CharacterMain), body.GetComponent<EntityStateMachine>().mainStateType.stateType);
            // The base form has no special switch list, so Loadout puts null in the last slot.
            Assert.Equal(new[] { "COOLER_M1", "DBZ_DEATHBEAM_NAME", "COOLER_DC", "DBZ_KICHARGE_NAME", "DBZ_SUPERNOVA_SKILL_NAME", null }, Plugin.Loadout(body));
            var children = Enumerable.Range(0, body.transform.childCount).Select(i => body.transform.GetChild(i).name);
            Assert.Contains("Punch", children);
            Assert.Contains("DeathCrasher", children);

            DBZSurvivorDef.PowerupMemory memory = DBZSurvivorCatalog.dbzSurvivorDefs["COOLER_NAME"].memory;
            Assert.Equal(0.45f, memory.baseKillCoefficient);
            Assert.Equal(100, memory.requiredKillsForBonus);
            // Opens the file the plug-in saved under the body's name. Bind returns the stored
            // value, and the default 0 only when the key is absent, so these checks fail if a key
            // was not written.
            var saved = new ConfigFile(Path.Combine(Paths.ConfigPath, body.name + ".cfg"), false);
            Assert.Equal(0.45f, saved.Bind("Powerup: Base Kill", "Coefficient", 0f).Value);
            Assert.Equal(5E-07f, saved.Bind("Powerup: Damage Dealt", "Coefficient", 0f).Value);
        }

        [Fact]
        public void TransformedFormsScaleWithTheirConfigAndHaveTheirLoadouts()
        {
            CharacterBody final = Plugin.Body("Cooler (Final Form)Body");
            CharacterBody gold = Plugin.Body("Cooler (Gold)Body");
            CharacterBody black = Plugin.Body("Cooler (Black)Body");
            // 165, 220 and 440 are 1.5, 2 and 4 times the base form's 110. The black form's 4
            // matches the Multiplier written by the static constructor.
            Assert.Equal(new[] { 165f, 220f, 440f }, new[] { final.baseMaxHealth, gold.baseMaxHealth, black.baseMaxHealth });
            Assert.Equal(4f, black.GetComponent<KiBehaviour>().maxKiValue);
            // Only the black form is visible, because its saved config set Hidden to false.
            Assert.Equal(new[] { true, true, false }, new[] { final, gold, black }.Select(body => Plugin.Survivor(body.name).hidden));
            Assert.Equal(16.2f, Plugin.Survivor(gold.name).desiredSortPosition);
            // The gold form starts in the powerup spawn state rather than the state its machine
            // normally returns to.
            Assert.Equal(typeof(BasePowerupSpawnState), gold.GetComponent<EntityStateMachine>().initialStateType.stateType);

            Assert.Equal(new[] { "COOLER_M1", "DBZ_DEATHBEAM_NAME", "COOLER_DC", "DBZ_KICHARGE_NAME", "DBZ_SUPERNOVA_SKILL_NAME", null }, Plugin.Loadout(final));
            Assert.Equal(new[] { "COOLER_M1", "COOLERGOLD_M2", "COOLERGOLD_M2ALT", "DBZ_KICHARGE_NAME", "COOLERGOLD_SPEC", "COOLER_LASTEMPEROR_SKILL_NAME" }, Plugin.Loadout(gold));
            Assert.NotNull(gold.GetComponent<DBZAimIndicator>());
            Assert.Equal(new[] { "COOLER_M1", "DBZ_SUDDENSTORM_SKILL_NAME", "COOLERBLACK_BLADE", "DBZ_KICHARGE_NAME", "COOLER_DW", "COOLER_AG" }, Plugin.Loadout(black));
            Assert.False(black.GetComponent<KiBehaviour>().hasPowerup);
            Assert.Equal(Sounds.Play_coolCooler_Powerup_Black, DBZSurvivorCatalog.dbzSurvivorDefs[gold.baseNameToken].powerupVO);
        }

        // Uses the body's special as a player would: the animation raises the fire event `shots`
        // times, then the game ticks until the state is over.
        static List<ProjectileController> UseSpecial(CharacterBody body, int shots, out BaseEventProjectileState state, out EntityStateMachine machine)
        {
            GenericSkill special = body.GetComponent<SkillLocator>().special;
            machine = EntityStateMachine.FindByCustomName(body.gameObject, special.skillDef.activationStateMachineName);
            // The spawn count is taken before the skill runs, so Skip at the end returns only this
            // use's projectiles.
            int firstShot = ProjectileManager.spawned.Count;
            special.ExecuteIfReady();
            // The cast throws if the special enters any state that is not a
            // BaseEventProjectileState.
            state = (BaseEventProjectileState)machine.state;
            for (int shot = 0; shot < shots; shot++)
                state.OnFireEvent();
            // Ticks until the state machine leaves the special's state. If that state never ends,
            // this loop does not return.
            while (machine.state == state)
                machine.FixedUpdate();
            return ProjectileManager.spawned.Skip(firstShot).ToList();
        }

        [Fact]
        public void SpecialsFireTheirProjectilesAndWrathNumbersItsMuzzlesAfreshEachUse()
        {
            // The revenge prefab's muzzle is read before any use, so the final check can show that
            // Wrath's numbering left the shared prefab unchanged.
            string revengeMuzzle = DBZUtils.Prefabs.revengeBallProjectile.GetComponent<SphereProjectileController>().parentName;
            CharacterBody black = Plugin.Body("Cooler (Black)Body");
            BaseEventProjectileState state;
            EntityStateMachine machine;
            // Both uses expect muzzles numbered from sphereMuzzle again, so a count carried over
            // from the first use would fail the second.
            foreach (int use in new[] { 1, 2 })
            {
                var shots = UseSpecial(black, 3, out state, out machine);
                Assert.IsType<Wrath>(state);
                Assert.Equal(-2, state.executableSkills);
                Assert.Equal(new[] { "sphereMuzzle", "sphereMuzzle2", "sphereMuzzle3" }, shots.Select(shot => shot.GetComponent<SphereProjectileController>().parentName));
                Assert.All(shots, shot => Assert.Equal("WrathBallProjectile(Clone)", shot.name));
                Assert.All(shots, shot => Assert.Equal(16f, shot.damageCoefficient));
                // Once the state ends, the machine is expected to be back in Idle.
                Assert.IsType<EntityStates.Idle>(machine.state);
            }
            Assert.Equal(revengeMuzzle, DBZUtils.Prefabs.revengeBallProjectile.GetComponent<SphereProjectileController>().parentName);

            // The gold form's special fires once, and Assert.Single also fails if it spawns more
            // than one projectile.
            var sunBall = Assert.Single(UseSpecial(Plugin.Body("Cooler (Gold)Body"), 1, out state, out machine));
            Assert.IsType<Revenge>(state);
            Assert.Equal("SunBallProjectile(Clone)", sunBall.name);
            Assert.Equal(22f, sunBall.damageCoefficient);
        }
    }
}
