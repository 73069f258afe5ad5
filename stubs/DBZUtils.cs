// Stand-in for DBZUtils, the plug-in this one depends on: its shared prefabs and icons (blank
// placeholders), the survivor setup, config and hitbox helpers, the survivor catalog, the ki and
// skill components, and the entity states its skills name. Only the members the plug-in and its
// example use; the states the plug-in only names do nothing.
using System.Collections.Generic;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;

namespace DBZUtils
{
    public static class Prefabs
    {
        public static GameObject revengeBallProjectile = SphereProjectile("RevengeBallProjectile");
        public static GameObject supernovaProjectile = SphereProjectile("SupernovaProjectile");
        public static GameObject sunBallProjectile = SphereProjectile("SunBallProjectile");
        public static GameObject DBZPodPrefab = new GameObject("DBZPod");

        public static Sprite darkOrbIcon = new Sprite();
        public static Sprite energyRainIcon = new Sprite();
        public static Sprite suddenStormIcon = new Sprite();
        public static Sprite holyBladeIcon = new Sprite();
        public static Sprite sunSphereIcon = new Sprite();
        public static Sprite kamehamehaIconYellow = new Sprite();
        public static Sprite crazyFingerIcon = new Sprite();
        public static Sprite deathBeamIcon = new Sprite();
        public static Sprite supernovaIcon = new Sprite();

        static GameObject SphereProjectile(string name)
        {
            var projectile = new GameObject(name);
            projectile.AddComponent<SphereProjectileController>().parentName = "sphereMuzzle";
            return projectile;
        }
    }

    public static class DBZSurvivors
    {
        public struct TransformMemory
        {
            public Vector3 position;
            public Quaternion rotation;
            public Vector3 scale;
        }

        public static Dictionary<GameObject, TransformMemory> survivorSceneProps = new Dictionary<GameObject, TransformMemory>();

        // Puts a survivor's body parts on the prefab itself, creates its survivor def and
        // registers both.
        public static CharacterBody SetupNewDBZSurvivor(GameObject prefab, string name, ref SurvivorDef survivorDef)
        {
            var body = prefab.AddComponent<CharacterBody>();
            body.aimOriginTransform = Child("AimOrigin", prefab.transform).transform;
            var modelBase = Child("ModelBase", prefab.transform).transform;
            Child("Model", modelBase);
            prefab.AddComponent<ModelLocator>().modelBaseTransform = modelBase;
            prefab.AddComponent<CharacterModel>();
            prefab.AddComponent<SkillLocator>();
            prefab.AddComponent<KiBehaviour>();
            prefab.AddComponent<DBZSkillBehaviour>();
            prefab.AddComponent<CharacterDeathBehavior>();
            foreach (string machineName in new[] { "Body", "Weapon", "NoMovement", "Slide" })
            {
                var machine = prefab.AddComponent<EntityStateMachine>();
                machine.customName = machineName;
                machine.mainStateType = new SerializableEntityStateType(machineName == "Body" ? typeof(DBZCharacterMain) : typeof(Idle));
                machine.initialStateType = machine.mainStateType;
            }

            survivorDef = ScriptableObject.CreateInstance<SurvivorDef>();
            survivorDef.cachedName = name;
            survivorDef.bodyPrefab = prefab;
            ContentAddition.AddBody(prefab);
            ContentAddition.AddSurvivorDef(survivorDef);
            return body;
        }

        internal static GameObject Child(string name, Transform parent)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }
    }

    public static class Utils
    {
        // One config file per body, named after it, in the loader's config folder.
        public static ConfigFile CreateConfig(CharacterBody body)
        {
            return new ConfigFile(Path.Combine(Paths.ConfigPath, body.name + ".cfg"), true);
        }

        public static GameObject CreateHitbox(string name, Transform parent, Vector3 scale)
        {
            var hitbox = DBZSurvivors.Child(name, parent);
            hitbox.transform.localScale = scale;
            return hitbox;
        }
    }

    public static class DBZSurvivorCatalog
    {
        public static readonly Dictionary<string, DBZSurvivorDef> dbzSurvivorDefs = new Dictionary<string, DBZSurvivorDef>();

        public static void AddDBZSurvivorDef(string bodyNameToken, DBZSurvivorDef survivorDef)
        {
            dbzSurvivorDefs[bodyNameToken] = survivorDef;
        }
    }

    public class DBZSurvivorDef : ScriptableObject
    {
        public enum VFXColor
        {
            Blue,
            Strong_Yellow,
            Black
        }

        public class PowerupMemory
        {
            public float spentKiCoefficient;
            public float baseKillCoefficient;
            public float regularKillCoefficient;
            public float eliteKillCoefficient;
            public float bossKillCoefficient;
            public float baseItemCoefficient;
            public float whiteItemCoefficient;
            public float greenItemCoefficient;
            public float bossItemCoefficient;
            public float redItemCoefficient;
            public float lunarItemMaxCoefficient;
            public float moddedTierItemCoefficient;
            public float baseDamageDealtCoefficient;
            public float baseDamageTakenCoefficient;
            public int requiredKillsForBonus;
            public float bonusBasedOnRequiredKills;
        }

        public uint attackVO;
        public uint bossEncounterVO;
        public uint bossKillVO;
        public uint heavyHitVO;
        public uint killVO;
        public uint lightHitVO;
        public uint skillVO;
        public uint deathVO;
        public uint powerupVO;
        public VFXColor vfxColor;
        public ConfigFile config;
        public List<string> powerupBodyList;
        public PowerupMemory memory;
    }

    public class DBZSkillDef : SkillDef
    {
        public float kiCost;
        public bool isSwitch;
        public bool isAimBased;
        public bool isKiCharge;
        public string[] newKeywordTokens;
    }

    public class KiBehaviour : MonoBehaviour
    {
        public bool hasPowerup;
        public bool passiveRegen;
        public float maxKiValue = 1f;
        public float passiveRegenValue;
    }

    public class DBZSkillBehaviour : MonoBehaviour
    {
        public float baseSecondaryCost;
    }

    public class SkillSwitchBehaviour : MonoBehaviour
    {
        public List<SkillDef> secondarySkillDefList;
        public List<SkillDef> specialSkillDefList;
    }

    public class DBZAimIndicator : MonoBehaviour
    {
    }

    public class SphereProjectileController : MonoBehaviour
    {
        public string parentName;
    }

    // A skill that fires its projectile when its animation raises the fire event, and ends after
    // its duration.
    public class BaseEventProjectileState : EntityState
    {
        public GameObject projectilePrefab;
        public string animationStateName;
        public string playbackRateParam;
        public uint soundID;
        public string muzzleChildName;
        public float damageCoefficient = 10f;
        public float duration = 2f;

        public int executableSkills { get; private set; } = -1;

        // Called by the animation's fire event.
        public void OnFireEvent()
        {
            FireProjectile();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration)
                outer.SetNextStateToMain();
        }

        protected virtual void FireProjectile()
        {
            ProjectileManager.FireProjectile(projectilePrefab, gameObject, damageCoefficient);
        }

        protected void SetExecutableSkills(int skills)
        {
            executableSkills = skills;
        }
    }

    public class DBZCharacterMain : EntityState
    {
    }

    public class BasePowerupSpawnState : EntityState
    {
    }

    public class BaseKiState : EntityState
    {
    }

    public class DBZMeleeSkillState : EntityState
    {
    }

    public class DeathBeamState : EntityState
    {
    }

    public class ChargeDeathCrasher : EntityState
    {
    }

    public class EnergyRainState : EntityState
    {
    }

    public class SuddenStormState : EntityState
    {
    }

    public class HolyBladeState : EntityState
    {
    }

    public class BeamBaseState : EntityState
    {
    }

    public class CrazyFingerState : EntityState
    {
    }

    public class EmperorEdgeState : EntityState
    {
    }
}
