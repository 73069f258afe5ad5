/*
 * Registers a playable character with four forms through BepInEx, R2API and the DBZUtils library.
 * Awake runs once at plugin load and works in a fixed order: assets and prefabs, then the base
 * body, then three stronger bodies from one shared builder with a stat multiplier, then language
 * tokens and entity states, then hooks. Each body gets tuned CharacterBody stats, its own
 * ConfigFile, a DBZSurvivorDef holding voice lines and powerup gain coefficients, and skill slots
 * filled by the Add* helpers. All four definitions share one static list of body names, and the
 * helpers that build two-skill switch slots must run with the secondary before the special.
 */
using BepInEx;
using BepInEx.Configuration;
using EntityStates;
using R2API;
using R2API.ContentManagement;
using R2API.Networking;
using R2API.Utils;
using UnityEngine;
using System;
using RoR2;
using RoR2.Skills;
using System.Collections.Generic;
using DBZUtils;
using static DBZUtils.Prefabs;

namespace Cooler
{
    /// <summary>
    /// Both dependencies are hard, so BepInEx loads this plugin after R2API and DBZUtils and skips
    /// it when either is absent. The network attribute makes R2API require every player in a lobby
    /// to run this same mod at the same version.
    /// </summary>
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.Garterio.DBZUtils", BepInDependency.DependencyFlags.HardDependency)]

    [BepInPlugin(MODUID, MODNAME, VERSION)]
    [NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]
    public class MainPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// MODUID, MODNAME and VERSION feed the BepInPlugin attribute below; BepInEx identifies the
        /// plugin by MODUID, so changing it makes the plugin count as a different one.
        /// </summary>
        public const string MODUID = "com.GarterioCooler";
        public const string MODNAME = "Cooler";
        public const string VERSION = "1.0.0";

        //Character 1
        public const string SURVIVORNAME = "Cooler (4th Form)";
        public const string SURVIVORNAMEKEY = "COOLER";

        //Character 2
        public const string SURVIVORNAME2 = "Cooler (Final Form)";
        /// <summary>
        /// The keys for the three stronger forms become token prefixes. The Final form's name token
        /// is the string "Cooler (4th Form)2_NAME", and that same string is the key under which its
        /// DBZSurvivorDef is stored in DBZSurvivorCatalog.
        /// </summary>
        public const string SURVIVORNAMEKEY2 = "Cooler (4th Form)2";

        /// <summary>
        /// Each survivor-name constant is used in three places: as the display name, as a case
        /// label in CreatePowerupSurvivor's switch, and with "Body" appended as an entry in
        /// powerupBodyList. Renaming one must keep all three in step.
        /// </summary>
        public const string SURVIVORNAME3 = "Cooler (Gold)";
        public const string SURVIVORNAMEKEY3 = "Cooler (4th Form)3";

        public const string SURVIVORNAME4 = "Cooler (Black)";
        public const string SURVIVORNAMEKEY4 = "Cooler (4th Form)4";

        /// <summary>
        /// A list of all powerup body names
        /// </summary>
        static List<string> powerupBodyList = new List<string>() { SURVIVORNAME + "Body", SURVIVORNAME2 + "Body", SURVIVORNAME3 + "Body", SURVIVORNAME4 + "Body" };
        /// <summary>
        /// The base form sorts at 16; the switch in CreatePowerupSurvivor adds 0.1, 0.2 and 0.3,
        /// giving the Final, Gold and Black forms 16.1, 16.2 and 16.3.
        /// </summary>
        static float desiredSortPosition = 16f;
        /// <summary>
        /// Assets.PopulateAssets and Prefabs.CreatePrefabs run before any body is built, ahead of
        /// every Assets.MainAssetBundle lookup below. The base form is created first, then the
        /// three powerup forms, which differ only in model asset name, display name, token key and
        /// default stat multiplier.
        /// </summary>
        private void Awake()
        {
            Assets.PopulateAssets();
            Prefabs.CreatePrefabs();
            CreateSurvivor();
            // Each powerup form is a separate body with its own model asset. The float argument is
            // only the default for that body's "Powerup: Stat Multiplier" config entry.
            CreatePowerupSurvivor("coolCooler", SURVIVORNAME2, SURVIVORNAMEKEY2, 1.5f);
            CreatePowerupSurvivor("goldoler", SURVIVORNAME3, SURVIVORNAMEKEY3, 2f);
            CreatePowerupSurvivor("blackoler", SURVIVORNAME4, SURVIVORNAMEKEY4, 3f);
            // RegisterStates adds display strings after the skill defs that name them were built.
            // The defs store only token strings, so the text just has to exist before it is shown.
            RegisterStates();
            Hook.Hooks();
        }
        /// <summary>
        /// Builds the selectable base form: body, stats, Ki settings, DBZSurvivorDef, language
        /// tokens, the full kit via SkillSetup, hitboxes and a scene placement. BodyPrefab is the
        /// GameObject loaded from the bundle, while bodyPrefab is the CharacterBody that
        /// DBZSurvivors.SetupNewDBZSurvivor returns. Later steps write into both, so the two
        /// similar names must not be swapped.
        /// </summary>
        internal static void CreateSurvivor()
        {
            GameObject BodyPrefab = Assets.MainAssetBundle.LoadAsset<GameObject>("cooler");

            // Create a DBZ Survivor
            SurvivorDef survivorDef = null;

            // survivorDef starts null and is filled by SetupNewDBZSurvivor through ref. The
            // description, color and sort fields set near the end of this method write into that
            // returned definition.
            var bodyPrefab = DBZSurvivors.SetupNewDBZSurvivor(BodyPrefab, SURVIVORNAME, ref survivorDef);

            // Name must be unique. Survivor name + Body.
            bodyPrefab.name = SURVIVORNAME + "Body";

            // Setup language tokens. Name can be whatever you want. Must match SurvivorDef
            bodyPrefab.baseNameToken = "COOLER_NAME";
            // COOLER_SUBTITLE is registered as an empty string further down, so the base body
            // shows no subtitle text.
            bodyPrefab.subtitleNameToken = "COOLER_SUBTITLE";

            // Sets Flags for your character.
            bodyPrefab.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
            // Root motion is off in the main state and mainRootSpeed is zero, so movement comes
            // from the speed stats below rather than from animation root motion.
            bodyPrefab.rootMotionInMainState = false;
            bodyPrefab.mainRootSpeed = 0;

            // Stats
            bodyPrefab.baseMaxHealth = 110;
            // Each level value is added once per level above 1: at level 10, max health is 110 + 9
            // × 33 = 407 before items.
            bodyPrefab.levelMaxHealth = 33;
            bodyPrefab.baseRegen = 1.5f;
            bodyPrefab.levelRegen = 0.2f;
            bodyPrefab.baseMaxShield = 0;
            bodyPrefab.levelMaxShield = 0;
            bodyPrefab.baseMoveSpeed = 7f;
            bodyPrefab.levelMoveSpeed = 0f;
            bodyPrefab.baseAcceleration = 110;
            bodyPrefab.baseJumpPower = 15;
            bodyPrefab.levelJumpPower = 0;
            // Damage grows the same way: 12 at level 1 and 12 + 4 × 2.4 = 21.6 at level 5.
            bodyPrefab.baseDamage = 12;
            bodyPrefab.levelDamage = 2.4f;
            bodyPrefab.baseAttackSpeed = 1f;
            bodyPrefab.levelAttackSpeed = 0f;
            bodyPrefab.baseCrit = 1;
            bodyPrefab.levelCrit = 0f;
            // Armor stays at 20 on every level because levelArmor is zero. Crit, attack speed and
            // move speed also have zero per-level values.
            bodyPrefab.baseArmor = 20f; 
            bodyPrefab.levelArmor = 0f;

            bodyPrefab.baseJumpCount = 1;
            // With base move speed 7, sprinting gives 7 × 1.45 = 10.15 before items.
            bodyPrefab.sprintingSpeedMultiplier = 1.45f;
            bodyPrefab.wasLucky = false;
            bodyPrefab.hideCrosshair = false;

            // Sets the hull size. For you, its just Human
            bodyPrefab.hullClassification = HullClassification.Human;

            // portraitIcon is a Texture, so the texture of the loaded Sprite is stored rather than
            // the Sprite itself.
            bodyPrefab.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait").texture;
            bodyPrefab.isChampion = false;
            bodyPrefab.currentVehicle = null;
            bodyPrefab.skinIndex = 0;
            // Only the base form gets the DBZUtils pod prefab; the powerup builder leaves
            // preferredPodPrefab as SetupNewDBZSurvivor set it.
            bodyPrefab.preferredPodPrefab = DBZUtils.Prefabs.DBZPodPrefab;
            // This color is reused as survivorDef.primaryColor below, and the powerup builder sets
            // the identical value, so all four forms share one UI color.
            bodyPrefab.bodyColor = new Color(0.63922f, 0.72157f, 0.09804f);

            var renderers = BodyPrefab.GetComponent<CharacterModel>().baseRendererInfos;
            // Assigning through renderers[i] writes into the array element itself. A foreach
            // variable would be a copy if the element type is a struct, and the flag would be
            // lost. The renderer list is read from BodyPrefab, the loaded asset.
            for (var i = 0; i < renderers.Length; i++) renderers[i].ignoreOverlays = true;

            // Each body gets its own ConfigFile from Utils.CreateConfig. BepInEx's Bind returns
            // the value already stored for an entry and uses the default given here only when the
            // entry does not exist yet, so edited config files override every default in this
            // method.
            ConfigFile config = Utils.CreateConfig(bodyPrefab);

            // The base form keeps KiBehaviour's own maxKiValue and passiveRegenValue; only the
            // powerup builder scales those. passiveRegen is set through a second GetComponent call
            // on the same component.
            KiBehaviour kiBehaviour = bodyPrefab.GetComponent<KiBehaviour>();
            kiBehaviour.hasPowerup = true;
            bodyPrefab.GetComponent<KiBehaviour>().passiveRegen = true;

            // The DBZSurvivorDef gathers what DBZUtils receives for this character: voice-line
            // events, VFX color, config, the shared body-name list and the powerup gain
            // coefficients. It is handed to DBZSurvivorCatalog once filled.
            DBZSurvivorDef dBZSurvivorDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();
            dBZSurvivorDef.attackVO = Sounds.Play_Cooler_ATK;
            dBZSurvivorDef.bossEncounterVO = Sounds.Play_Cooler_Encounter;
            dBZSurvivorDef.bossKillVO = Sounds.Play_Cooler_BossKill;
            dBZSurvivorDef.heavyHitVO = Sounds.Play_Cooler_HeavyDMG;
            dBZSurvivorDef.killVO = Sounds.Play_Cooler_Kill;
            dBZSurvivorDef.lightHitVO = Sounds.Play_Cooler_DMG;
            dBZSurvivorDef.skillVO = Sounds.Play_Cooler_Skill;
            dBZSurvivorDef.deathVO = Sounds.Play_Cooler_Death;
            dBZSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Blue;
            dBZSurvivorDef.config = config;
            // powerupBodyList is one static list shared by reference with every form's definition,
            // in the order base, Final, Gold, Black. Each entry is a survivor name plus "Body",
            // matching the bodyPrefab.name each builder assigns, so renaming a form means changing
            // both together.
            dBZSurvivorDef.powerupBodyList = powerupBodyList;
            // Each coefficient is bound under its own "Powerup: …" section with the default shown,
            // and .Value copies it into a plain float or int at load. Later changes to the config
            // entry do not reach this copy. The description strings are written into the config
            // file next to their entries.
            dBZSurvivorDef.memory = new DBZSurvivorDef.PowerupMemory()
            {
                spentKiCoefficient = config.Bind("Powerup: Ki Spent", "Coefficient", 0.00045f).Value,
                baseKillCoefficient = config.Bind("Powerup: Base Kill", "Coefficient", 0.45f, "FinalValue = xKillCoeff * baseKillCoefficient * powerupCount").Value,
                regularKillCoefficient = config.Bind("Powerup: Regular Enemy Kill", "Coefficient", 0.003f).Value,
                eliteKillCoefficient = config.Bind("Powerup: Elite Kill", "Coefficient", 0.0045f).Value,
                bossKillCoefficient = config.Bind("Powerup: Boss Kill", "Coefficient", 0.0045f).Value,
                baseItemCoefficient = config.Bind("Powerup: Base Item", "Coefficient", 0.055f, "FinalValue = xItemCoeff * baseItemCoefficient * powerupCount").Value,
                whiteItemCoefficient = config.Bind("Powerup: White Item", "Coefficient", 0.0001f).Value,
                greenItemCoefficient = config.Bind("Powerup: Green Item", "Coefficient", 0.0030f).Value,
                bossItemCoefficient = config.Bind("Powerup: Boss Item", "Coefficient", 0.0020f).Value,
                redItemCoefficient = config.Bind("Powerup: Red Item", "Coefficient", 0.0055f).Value,
                lunarItemMaxCoefficient = config.Bind("Powerup: Lunar Item Max Coefficient", "Coefficient", 0.004f, "Random chance between 0 and this value.").Value,
                moddedTierItemCoefficient = config.Bind("Powerup: Modded Tier Item", "Coefficient", 0.0025f).Value,
                baseDamageDealtCoefficient = config.Bind("Powerup: Damage Dealt", "Coefficient", 0.0000005f, "FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.").Value,
                baseDamageTakenCoefficient = config.Bind("Powerup: Damage Taken", "Coefficient", 0.000005f, "FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount").Value,
                requiredKillsForBonus = config.Bind("Powerup: Required Kills For Bonus Gain", "Kills", 100).Value,
                bonusBasedOnRequiredKills = config.Bind("Powerup: Bonus Based On Required Kills", "Bonus", 0.0011f, "FinalValue = bonusBasedOnRequiredKills * powerupCount").Value
            };

            // The catalog key is read from bodyPrefab.baseNameToken, so this call must stay after
            // that token is set to "COOLER_NAME" above.
            DBZSurvivorCatalog.AddDBZSurvivorDef(bodyPrefab.baseNameToken, dBZSurvivorDef);

            // Offset the model
            bodyPrefab.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.4f, 0);

            // CharacterMain becomes this body's main state. The same type is added to R2API
            // content in RegisterStates.
            EntityStateMachine entityStateMachine = bodyPrefab.GetComponent<EntityStateMachine>();
            entityStateMachine.mainStateType = new SerializableEntityStateType(typeof(CharacterMain));

            //Configure survivor def
            string desc = "Cooler overview: Cooler is a close to mid range survivor, using his tool's effectively will grant you killing efficiency on the battlefield.<style=cSub>\r\n\r\n";
            // The description is built by concatenating rich-text fragments. Both "\r\n" and
            // Environment.NewLine serve as line breaks, and each "<style=cSub>" tag styles the
            // text that follows it.
            desc = desc + "< ! > Tyrannical Assault is your main damage dealer, getting close and personal is what you do best." + Environment.NewLine + "<style=cSub>";
            desc = desc + "\r\n\r\n< ! > Fire off your Death Beam to keep opponents at bay if you are being overwhelmed by the odds, as well using Death Crasher to plow threw hordes of enemies." + Environment.NewLine + "<style=cSub>";
            desc = desc + "\r\n\r\n< ! > Unleash  your Supernova to deal with tough elites, as well as dealing with bosses and waves of enemies.";

            // The three powerup forms point at COOLER_DESCRIPTION, COOLER_OUTRO and COOLER_FAIL
            // too, so the description, outro and failure texts here appear for every form.
            string outro = "..and so he left, furthering his goal to becoming the Supreme Master of the universe.";
            string failure = "..and so he vanished, Leaving behind a legacy of tyranny throughout the cosmos.";
            var lore = "Cooler, the fearsome intergalactic tyrant, arrived in an Unknown Star System. Armed with his formidable strength and energy manipulation, he embraces the chaos on these planets, confronting relentless foes and proving to be a force to be reckoned with. Seeking to conqueror this unforgiving realm, as alliances are formed and tested. Cooler's relentless quest for power and domination in this hazardous star system will lead him to newfound strength and glory.";

            // The token names registered here must match the strings assigned to the body and
            // survivorDef fields, or the UI shows the raw token instead of text.
            LanguageAPI.Add("COOLER_NAME", SURVIVORNAME);
            LanguageAPI.Add("COOLER_DESCRIPTION", desc);
            LanguageAPI.Add("COOLER_SUBTITLE", "");
            LanguageAPI.Add("COOLER_OUTRO", outro);
            LanguageAPI.Add("COOLER_FAIL", failure);
            LanguageAPI.Add("COOLER_LORE", lore);

            // desiredSortPosition 16 here is the base that the powerup forms offset by 0.1 to 0.3.
            survivorDef.descriptionToken = "COOLER_DESCRIPTION";
            survivorDef.outroFlavorToken = "COOLER_OUTRO";
            survivorDef.mainEndingEscapeFailureFlavorToken = "COOLER_FAIL";
            survivorDef.primaryColor = bodyPrefab.bodyColor;
            survivorDef.desiredSortPosition = desiredSortPosition;

            // SkillSetup gets bodyPrefab's GameObject, where the skill components are added.
            // AddHitBoxes is given BodyPrefab, the asset loaded from the bundle, not bodyPrefab.
            SkillSetup(bodyPrefab.gameObject);
            AddHitBoxes(BodyPrefab.transform);
            // DBZSurvivors.survivorSceneProps maps the model asset to a position, rotation and
            // scale. The negative x scale mirrors the model horizontally at 0.32 size.
            DBZSurvivors.survivorSceneProps.Add(BodyPrefab, new DBZSurvivors.TransformMemory() { position = new Vector3(1f, 1.157f, 11.45f), rotation = Quaternion.identity, scale = new Vector3(-0.32f, 0.32f, 0.32f) });
        } 
        /// <summary>
        /// Creates a transformed version of survivor. Does not clone the original survivor - just reuses most of the properties.
        /// </summary>
        internal static void CreatePowerupSurvivor(string modelName, string survivorName, string survivorNameKey, float statMultValue)
        {
            // modelName picks this form's bundle asset. As in CreateSurvivor, BodyPrefab is that
            // loaded object and bodyPrefab is the CharacterBody returned by SetupNewDBZSurvivor.
            GameObject BodyPrefab = Assets.MainAssetBundle.LoadAsset<GameObject>(modelName);

            // Create a DBZ Survivor
            SurvivorDef survivorDef = null;

            var bodyPrefab = DBZSurvivors.SetupNewDBZSurvivor(BodyPrefab, survivorName, ref survivorDef);

            ConfigFile config = Utils.CreateConfig(bodyPrefab);
            // statMult defaults to the value Awake passes: 1.5 for Final, 2 for Gold and 3 for
            // Black. An existing config entry takes precedence. It scales health, regen, damage,
            // crit, armor, Ki capacity and Ki regen. Speed, acceleration, jump and attack speed
            // stay equal to the base form.
            float statMult = config.Bind("Powerup: Stat Multiplier", "Multiplier", statMultValue).Value;

            // Name must be unique. Survivor name + Body.
            bodyPrefab.name = survivorName + "Body";

            // Setup language tokens. Name can be whatever you want. Must match SurvivorDef
            bodyPrefab.baseNameToken = survivorNameKey + "_NAME";
            bodyPrefab.subtitleNameToken = survivorNameKey + "_SUBTITLE";

            // Sets Flags for your character.
            bodyPrefab.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
            bodyPrefab.rootMotionInMainState = false;
            bodyPrefab.mainRootSpeed = 0;

            // Stats
            bodyPrefab.baseMaxHealth = 110 * statMult;
            bodyPrefab.levelMaxHealth = 33 * statMult;
            bodyPrefab.baseRegen = 1.5f * statMult;
            bodyPrefab.levelRegen = 0.2f * statMult;
            bodyPrefab.baseMaxShield = 0;
            bodyPrefab.levelMaxShield = 0;
            bodyPrefab.baseMoveSpeed = 7f;
            bodyPrefab.levelMoveSpeed = 0f;
            bodyPrefab.baseAcceleration = 110;
            bodyPrefab.baseJumpPower = 15;
            bodyPrefab.levelJumpPower = 0;
            bodyPrefab.baseDamage = 12f * statMult;
            bodyPrefab.levelDamage = 2.4f * statMult;
            bodyPrefab.baseAttackSpeed = 1f;
            bodyPrefab.levelAttackSpeed = 0f;
            // Crit scales too: the base form's 1 becomes 1.5, 2 or 3 with the default multipliers.
            bodyPrefab.baseCrit = 1f * statMult;
            bodyPrefab.levelCrit = 0f;
            bodyPrefab.baseArmor = 20f * statMult;
            bodyPrefab.levelArmor = 0f;

            bodyPrefab.baseJumpCount = 1;
            bodyPrefab.sprintingSpeedMultiplier = 1.45f;
            bodyPrefab.wasLucky = false;
            bodyPrefab.hideCrosshair = false;

            // Sets the hull size. For you, its just Human
            bodyPrefab.hullClassification = HullClassification.Human;

            bodyPrefab.isChampion = false;
            bodyPrefab.currentVehicle = null;
            bodyPrefab.skinIndex = 0;
            bodyPrefab.bodyColor = new Color(0.63922f, 0.72157f, 0.09804f);
            // aimOriginTransform is moved to 1 unit up only for powerup forms; the base form
            // leaves it where SetupNewDBZSurvivor placed it.
            bodyPrefab.aimOriginTransform.localPosition = new Vector3(0f, 1f, 0f);

            var renderers = BodyPrefab.GetComponent<CharacterModel>().baseRendererInfos;
            for (var i = 0; i < renderers.Length; i++) renderers[i].ignoreOverlays = true;

            // With default multipliers, Ki capacity becomes 1.5, 2 and 3, and passive regen 0.02 ×
            // statMult gives 0.03, 0.04 and 0.06. hasPowerup is set true here and turned off again
            // later only in the Black case.
            KiBehaviour kiBehaviour = bodyPrefab.GetComponent<KiBehaviour>();
            kiBehaviour.hasPowerup = true;
            kiBehaviour.maxKiValue = 1f * statMult;
            kiBehaviour.passiveRegenValue = 0.02f * statMult;
            kiBehaviour.passiveRegen = true;
            // Every powerup form sets baseSecondaryCost to 0.05; CreateSurvivor does not touch it
            // on the base body.
            bodyPrefab.GetComponent<DBZSkillBehaviour>().baseSecondaryCost = 0.05f;

            EntityStateMachine entityStateMachine = bodyPrefab.GetComponent<EntityStateMachine>();
            // Powerup bodies start in BasePowerupSpawnState and die through the Commando
            // DeathState. The base form keeps whatever SetupNewDBZSurvivor configured for both.
            entityStateMachine.initialStateType = new SerializableEntityStateType(typeof(BasePowerupSpawnState));
            entityStateMachine.mainStateType = new SerializableEntityStateType(typeof(CharacterMain));
            CharacterDeathBehavior characterDeath = bodyPrefab.GetComponent<CharacterDeathBehavior>();
            characterDeath.deathState = new SerializableEntityStateType(typeof(EntityStates.Commando.DeathState));

            DBZSurvivorDef dBZSurvivorDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();
            dBZSurvivorDef.config = config;
            // All three powerup forms share the coolCooler voice-line set; only powerupVO and VFX
            // color differ per form, set in the switch below.
            dBZSurvivorDef.attackVO = Sounds.Play_coolCooler_ATK;
            dBZSurvivorDef.bossEncounterVO = Sounds.Play_coolCooler_Encounter;
            dBZSurvivorDef.bossKillVO = Sounds.Play_coolCooler_BossKill;
            dBZSurvivorDef.heavyHitVO = Sounds.Play_coolCooler_HeavyDMG;
            dBZSurvivorDef.killVO = Sounds.Play_coolCooler_Kill;
            dBZSurvivorDef.lightHitVO = Sounds.Play_coolCooler_DMG;
            dBZSurvivorDef.skillVO = Sounds.Play_coolCooler_Skill;
            dBZSurvivorDef.deathVO = Sounds.Play_coolCooler_Death;
            dBZSurvivorDef.powerupBodyList = powerupBodyList;
            // Defaults differ from the base form: lower kill and item coefficients, 0 for damage
            // dealt and taken so those sources add nothing unless configured, and 50 required
            // kills instead of 100.
            dBZSurvivorDef.memory = new DBZSurvivorDef.PowerupMemory()
            {
                spentKiCoefficient = config.Bind("Powerup: Ki Spent", "Coefficient", 0.00025f).Value,
                baseKillCoefficient = config.Bind("Powerup: Base Kill", "Coefficient", 0.25f, "FinalValue = xKillCoeff * baseKillCoefficient * powerupCount").Value,
                regularKillCoefficient = config.Bind("Powerup: Regular Enemy Kill", "Coefficient", 0.001f).Value,
                eliteKillCoefficient = config.Bind("Powerup: Elite Kill", "Coefficient", 0.0035f).Value,
                bossKillCoefficient = config.Bind("Powerup: Boss Kill", "Coefficient", 0.0055f).Value,
                baseItemCoefficient = config.Bind("Powerup: Base Item", "Coefficient", 0.012f, "FinalValue = xItemCoeff * baseItemCoefficient * powerupCount").Value,
                whiteItemCoefficient = config.Bind("Powerup: White Item", "Coefficient", 0.0001f).Value,
                greenItemCoefficient = config.Bind("Powerup: Green Item", "Coefficient", 0.001f).Value,
                bossItemCoefficient = config.Bind("Powerup: Boss Item", "Coefficient", 0.002f).Value,
                redItemCoefficient = config.Bind("Powerup: Red Item", "Coefficient", 0.0045f).Value,
                lunarItemMaxCoefficient = config.Bind("Powerup: Lunar Item Max Coefficient", "Coefficient", 0.004f, "Random chance between 0 and this value.").Value,
                moddedTierItemCoefficient = config.Bind("Powerup: Modded Tier Item", "Coefficient", 0.0025f).Value,
                baseDamageDealtCoefficient = config.Bind("Powerup: Damage Dealt", "Coefficient", 0f, "FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.").Value,
                baseDamageTakenCoefficient = config.Bind("Powerup: Damage Taken", "Coefficient", 0f, "FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount").Value,
                requiredKillsForBonus = config.Bind("Powerup: Required Kills For Bonus Gain", "Kills", 50).Value,
                bonusBasedOnRequiredKills = config.Bind("Powerup: Bonus Based On Required Kills", "Bonus", 0.0012f, "FinalValue = bonusBasedOnRequiredKills * powerupCount").Value
            };

            // The loaded model is scaled 1.6×, and the first child under the model base is raised
            // to 2 units, against 1.4 for the base form.
            BodyPrefab.transform.localScale = Vector3.one * 1.6f;
            bodyPrefab.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 2f, 0);
            // locator is used only by the Gold and Black cases, which fill slots one helper at a
            // time. The Final case calls SkillSetup, which looks up the SkillLocator itself.
            SkillLocator locator = bodyPrefab.GetComponent<SkillLocator>();
            // survivorName is compared against the name constants, so only the three names Awake
            // passes receive skills, voice, VFX color, sort offset and portrait. Any other name
            // would get none of these.
            switch (survivorName)
            {
                // Final form: the same four-slot kit as the base form, including its switch
                // secondary, plus the Gold powerup sound and blue VFX.
                case SURVIVORNAME2:
                    SkillSetup(bodyPrefab.gameObject);
                    dBZSurvivorDef.powerupVO = Sounds.Play_coolCooler_Powerup_Gold;
                    dBZSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Blue;
                    survivorDef.desiredSortPosition = desiredSortPosition + 0.1f; // little offset since they all seem to use the same value to display
                    bodyPrefab.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait2").texture;
                    break;
                case SURVIVORNAME3:
                    // Gold form: DBZAimIndicator is added only here. AddGoldSecondary must run
                    // before AddGoldSpecial, because the secondary helper adds the
                    // SkillSwitchBehaviour that the special helper fetches with GetComponent and
                    // writes to.
                    bodyPrefab.gameObject.AddComponent<DBZAimIndicator>();

                    AddPrimary(locator);
                    AddGoldSecondary(locator);
                    AddUtility(locator);
                    AddGoldSpecial(locator);

                    // The Gold body's def carries the Black powerup sound, while the Final body's
                    // def carries the Gold one.
                    dBZSurvivorDef.powerupVO = Sounds.Play_coolCooler_Powerup_Black;
                    dBZSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Strong_Yellow;
                    survivorDef.desiredSortPosition = desiredSortPosition + 0.2f; // little offset since they all seem to use the same value to display
                    bodyPrefab.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait3").texture;
                    break;
                case SURVIVORNAME4:
                    // Black form: the same ordering rule applies, since AddBlackSecondary adds the
                    // SkillSwitchBehaviour that AddBlackSpecial fetches.
                    AddPrimary(locator);
                    AddBlackSecondary(locator);
                    AddUtility(locator);
                    AddBlackSpecial(locator);

                    dBZSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Black;
                    // Black is the end of the chain. hasPowerup is turned off and this def's body
                    // list is set to null. That replaces only this def's reference, and the static
                    // list stays intact for the other three. No powerupVO is assigned in this
                    // case.
                    kiBehaviour.hasPowerup = false;
                    dBZSurvivorDef.powerupBodyList = null;
                    survivorDef.desiredSortPosition = desiredSortPosition + 0.3f; // little offset since they all seem to use the same value to display
                    bodyPrefab.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait4").texture;
                    break;
            }

            // The def is stored only after the switch has set its powerupVO, VFX color and body
            // list. The key is survivorNameKey + "_NAME", the baseNameToken assigned earlier.
            DBZSurvivorCatalog.AddDBZSurvivorDef(bodyPrefab.baseNameToken, dBZSurvivorDef);

            // Only the name token is registered per form; description, outro and failure tokens
            // reuse the base form's COOLER_ strings.
            LanguageAPI.Add(survivorNameKey + "_NAME", survivorName);

            survivorDef.descriptionToken = "COOLER_DESCRIPTION";
            survivorDef.outroFlavorToken = "COOLER_OUTRO";
            survivorDef.mainEndingEscapeFailureFlavorToken = "COOLER_FAIL";
            survivorDef.primaryColor = bodyPrefab.bodyColor;
            // Hidden defaults to true, so unless the config says otherwise these forms stay out of
            // character select.
            survivorDef.hidden = config.Bind<bool>("Hidden Survivor", "Hidden", true, "Hide in Character Select").Value;

            // The hitboxes use the same sizes and offsets as the base form, attached to this
            // form's own loaded model asset, which was scaled above.
            AddHitBoxes(BodyPrefab.transform);
        }
        /// <summary>
        /// Registers display text for skill names and descriptions used by the Add* helpers, then
        /// adds five state types through R2API's ContentAddition.AddEntityState. The Golden Lancer
        /// token is not added here; AddGoldSpecial registers it.
        /// </summary>
        private void RegisterStates()
        {
            LanguageAPI.Add("COOLER_M1", "Tyrannical Assault");

            LanguageAPI.Add("COOLER_DC", "Death Crasher");
            LanguageAPI.Add("COOLER_DC_DESCRIPTION", "Charge up to <style=cIsUtility>3s</style> to quickly dash in the aim direction, dealing <style=cIsUtility>250-1200%</style> damage.");

            LanguageAPI.Add("COOLER_DW", "Unshackled Darknova");
            LanguageAPI.Add("COOLER_DW_DESCRIPTION", "Launch three powerful spheres of energy that explode on contact for <style=cIsDamage>1600%</style> damage.");

            LanguageAPI.Add("COOLER_AG", "Tyrant's Fulmination");
            LanguageAPI.Add("COOLER_AG_DESCRIPTION", "Surround yourself in a dark energy sphere, protecting from all damage, and explode for <style=cIsDamage>500%</style> damage. A cloud of dark energy is summoned on top of you, raining down several energy orbs that explode on contact for <style=cIsDamage>1000%</style> damage.");

            LanguageAPI.Add("COOLERGOLD_M2", "Death Beam Barrage");

            LanguageAPI.Add("COOLERGOLD_M2ALT", "Tyranny's Eruption");
            LanguageAPI.Add("COOLERGOLD_M2ALT_DESCRIPTION", "Quickly cause an explosion in a small radius at a targetted enemy's location for <style=cIsDamage>740%</style> damage.");

            LanguageAPI.Add("COOLERGOLD_SPEC", "Surging Supernova");

            LanguageAPI.Add("COOLERBLACK_BLADE", "Sauzer Blades");

            bool anyUnregistered;
            // Each call adds one state type to R2API-managed content. Special, CharacterMain,
            // Revenge and Wrath are referenced by the skill defs or state machine settings in this
            // file.
            ContentAddition.AddEntityState<Secondary>(out anyUnregistered);
            ContentAddition.AddEntityState<Special>(out anyUnregistered);
            ContentAddition.AddEntityState<CharacterMain>(out anyUnregistered);
            ContentAddition.AddEntityState<Revenge>(out anyUnregistered);
            ContentAddition.AddEntityState<Wrath>(out anyUnregistered);
        }
        /// <summary>
        /// Creates two named hitboxes under parent through Utils.CreateHitbox. If the sizes are
        /// full box extents centred on the local positions, Punch reaches 1 + 4.8 / 2 = 3.4 units
        /// forward and DeathCrasher 1.3 + 5.8 / 2 = 4.2. Both are called from each of the four body
        /// builders.
        /// </summary>
        private static void AddHitBoxes(Transform parent)
        {
            var punch = Utils.CreateHitbox("Punch", parent, new Vector3(4.5f, 4.5f, 4.8f));
            punch.transform.localPosition = new Vector3(0, 1.3f, 1f);
            var deathCrasher = Utils.CreateHitbox("DeathCrasher", parent, new Vector3(4.5f, 3.5f, 5.8f));
            deathCrasher.transform.localPosition = new Vector3(0, 1.3f, 1.3f);
        }

        /// <summary>
        /// Builds the Black special as a pair: Wrath in skillLocator.special and EnergyRainState in
        /// an extra GenericSkill not tied to any locator slot. Both are then listed in the
        /// SkillSwitchBehaviour, with index 0 as the slot def and index 1 as the switch def. The
        /// behaviour is fetched with GetComponent, so AddBlackSecondary must have added it first;
        /// otherwise skillSwitch is null and the last line throws.
        /// </summary>
        private static void AddBlackSpecial(SkillLocator skillLocator)
        {

            SkillDef skillDef1 = null;
            SkillDef skillDef2 = null;

            // Both Black special defs use one stock, a 12 s recharge that starts when the skill
            // ends, full restock on assign and a 0.55 kiCost, and both run on the "NoMovement"
            // state machine.
            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(Wrath));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = darkOrbIcon;
            skillDef.skillDescriptionToken = "COOLER_DW_DESCRIPTION";
            skillDef.skillName = "COOLER_DW";
            skillDef.skillNameToken = "COOLER_DW";
            skillDef.kiCost = 0.55f;
            skillDef1 = skillDef;

            // AddSkillDef registers the def with R2API content, and the same object is then placed
            // in the family variant below.
            ContentAddition.AddSkillDef(skillDef);

            // This slot pattern repeats in every helper. A new GenericSkill is added and assigned
            // to the locator slot. A one-variant SkillFamily is written into its private
            // _skillFamily field by R2API's reflection helper SetFieldValue. The skillFamily
            // property then hands back that same family, and its single entry receives the def.
            // With one variant, there is no alternative to pick in the loadout.
            skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.special.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.special.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            // skillDef is reused for the second def; skillDef1 still holds the first, which the
            // switch list needs.
            skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(EnergyRainState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = energyRainIcon;
            skillDef.skillDescriptionToken = "COOLER_AG_DESCRIPTION";
            skillDef.skillName = "COOLER_AG";
            skillDef.skillNameToken = "COOLER_AG";
            skillDef.kiCost = 0.55f;
            // In this file, isSwitch is set only on the second def of each pair, the one placed in
            // the extra GenericSkill.
            skillDef.isSwitch = true;
            skillDef2 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            // The switch GenericSkill is added to the same object as the locator but is not
            // assigned to any SkillLocator slot.
            GenericSkill switchSkill = skillLocator.gameObject.AddComponent<GenericSkill>();
            family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            switchSkill.SetFieldValue("_skillFamily", family);
            newfamily = switchSkill.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            SkillSwitchBehaviour skillSwitch = skillLocator.gameObject.GetComponent<SkillSwitchBehaviour>();
            // List order pairs with the slots: index 0 is the def in skillLocator.special and
            // index 1 the one in switchSkill. Assigning a new list replaces any special list set
            // before.
            skillSwitch.specialSkillDefList = new List<SkillDef>() { skillDef1, skillDef2 };
        }

        /// <summary>
        /// Builds the Black secondary pair: SuddenStormState in skillLocator.secondary and
        /// HolyBladeState in an extra GenericSkill, both with a 6 s recharge. It ends by adding a
        /// new SkillSwitchBehaviour holding the pair, which is why it must run before
        /// AddBlackSpecial.
        /// </summary>
        private static void AddBlackSecondary(SkillLocator skillLocator)
        {

            SkillDef skillDef1 = null;
            SkillDef skillDef2 = null;

            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(SuddenStormState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            // mustKeyPress needs a fresh press instead of a held key. In this file it is true only
            // for Sudden Storm, Crazy Finger and Emperor Edge.
            skillDef.mustKeyPress = true;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = suddenStormIcon;
            skillDef.skillDescriptionToken = "DBZ_SUDDENSTORM_SKILL_DESCRIPTION";
            skillDef.skillName = "DBZ_SUDDENSTORM_SKILL_NAME";
            skillDef.skillNameToken = "DBZ_SUDDENSTORM_SKILL_NAME";
            skillDef.kiCost = 0.100f;
            skillDef1 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.secondary.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.secondary.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            // Holy Blade is the only def in this file that activates on the "Slide" state machine.
            // The other non-primary skills use "NoMovement".
            skillDef.activationStateMachineName = "Slide";
            skillDef.activationState = new SerializableEntityStateType(typeof(HolyBladeState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = holyBladeIcon;
            skillDef.skillDescriptionToken = "DBZ_HOLYBLADE_SKILL_DESCRIPTION";
            skillDef.skillName = "COOLERBLACK_BLADE";
            skillDef.skillNameToken = "COOLERBLACK_BLADE";
            // Holy Blade costs 0.2 Ki against Sudden Storm's 0.1, while both share the same 6 s
            // recharge.
            skillDef.kiCost = 0.2f;
            skillDef.isSwitch = true;
            skillDef.isAimBased = true;
            skillDef.keywordTokens = skillDef.newKeywordTokens;
            skillDef2 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            GenericSkill switchSkill = skillLocator.gameObject.AddComponent<GenericSkill>();
            family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            switchSkill.SetFieldValue("_skillFamily", family);
            newfamily = switchSkill.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            // This AddComponent creates the SkillSwitchBehaviour that AddBlackSpecial later finds
            // with GetComponent and gives its special list.
            SkillSwitchBehaviour skillSwitch = skillLocator.gameObject.AddComponent<SkillSwitchBehaviour>();
            skillSwitch.secondarySkillDefList = new List<SkillDef>() { skillDef1, skillDef2 };
        }

        /// <summary>
        /// Builds the Gold special pair, mirroring AddBlackSpecial: Revenge in skillLocator.special
        /// and BeamBaseState in a switch GenericSkill. Both have a 12 s recharge and a 0.55 kiCost.
        /// The pair is written to the SkillSwitchBehaviour that AddGoldSecondary created, so that
        /// helper must run first.
        /// </summary>
        private static void AddGoldSpecial(SkillLocator skillLocator)
        {
            SkillDef skillDef1 = null;
            SkillDef skillDef2 = null;

            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(Revenge));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = sunSphereIcon;
            skillDef.skillDescriptionToken = "DBZ_REVENGEBALL_SKILL_DESCRIPTION";
            skillDef.skillName = "COOLERGOLD_SPEC";
            skillDef.skillNameToken = "COOLERGOLD_SPEC";
            skillDef.kiCost = 0.55f;
            skillDef1 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.special.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.special.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            // The Golden Lancer name token is registered here, while this helper runs during
            // CreatePowerupSurvivor, rather than in RegisterStates.
            LanguageAPI.Add("COOLER_LASTEMPEROR_SKILL_NAME", "Golden Lancer");
            skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(BeamBaseState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = kamehamehaIconYellow;
            skillDef.skillDescriptionToken = "DBZ_FULLPOWERENERGYWAVE_SKILL_DESCRIPTION";
            skillDef.skillName = "COOLER_LASTEMPEROR_SKILL_NAME";
            skillDef.skillNameToken = "COOLER_LASTEMPEROR_SKILL_NAME";
            skillDef.kiCost = 0.55f;
            skillDef.isSwitch = true;
            skillDef2 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            GenericSkill switchSkill = skillLocator.gameObject.AddComponent<GenericSkill>();
            family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            switchSkill.SetFieldValue("_skillFamily", family);
            newfamily = switchSkill.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            // GetComponent returns the behaviour AddGoldSecondary added. Its secondary list stays
            // as set there, and only the special list is filled here.
            SkillSwitchBehaviour skillSwitch = skillLocator.gameObject.GetComponent<SkillSwitchBehaviour>();
            skillSwitch.specialSkillDefList = new List<SkillDef>() { skillDef1, skillDef2 };
        }

        /// <summary>
        /// Builds the Gold secondary pair: CrazyFingerState in the slot with a 0.1 Ki cost and
        /// EmperorEdgeState as the switch with 0.2. Both use a 6 s recharge and need a fresh key
        /// press. This helper creates the SkillSwitchBehaviour that AddGoldSpecial fills later.
        /// </summary>
        private static void AddGoldSecondary(SkillLocator skillLocator)
        {
            SkillDef skillDef1 = null;
            SkillDef skillDef2 = null;

            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(CrazyFingerState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = true;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = crazyFingerIcon;
            skillDef.skillDescriptionToken = "DBZ_CRAZYFINGER_SKILL_DESCRIPTION";
            skillDef.skillName = "COOLERGOLD_M2";
            skillDef.skillNameToken = "COOLERGOLD_M2";
            skillDef.kiCost = 0.100f;
            skillDef1 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.secondary.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.secondary.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(EmperorEdgeState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = true;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            // Emperor Edge's icon is loaded from the bundle by name at this point, unlike the
            // neighbouring defs, which use icon fields.
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("emperoredge");
            skillDef.skillDescriptionToken = "COOLERGOLD_M2ALT_DESCRIPTION";
            skillDef.skillName = "COOLERGOLD_M2ALT";
            skillDef.skillNameToken = "COOLERGOLD_M2ALT";
            skillDef.kiCost = 0.200f;
            skillDef.isSwitch = true;
            skillDef.isAimBased = true;
            skillDef.keywordTokens = skillDef.newKeywordTokens;
            skillDef2 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            GenericSkill switchSkill = skillLocator.gameObject.AddComponent<GenericSkill>();
            family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            switchSkill.SetFieldValue("_skillFamily", family);
            newfamily = switchSkill.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            // Adding the behaviour here and listing both defs lets the Gold secondary slot carry
            // the CrazyFinger and EmperorEdge pair.
            SkillSwitchBehaviour skillSwitch = skillLocator.gameObject.AddComponent<SkillSwitchBehaviour>();
            skillSwitch.secondarySkillDefList = new List<SkillDef>() { skillDef1, skillDef2 };
        }

        /// <summary>
        /// Builds the four-slot kit used by the base and Final forms. It disables the locator's
        /// passive skill entry, then adds primary, secondary with its switch pair, utility and
        /// special. The body must already carry a SkillLocator, and each slot reference is replaced
        /// by a freshly added GenericSkill.
        /// </summary>
        private static void SkillSetup(GameObject characterPrefab)
        {
            SkillLocator skillLocator = characterPrefab.GetComponent<SkillLocator>();
            skillLocator.passiveSkill.enabled = false;

            AddPrimary(skillLocator);
            AddSecondary(skillLocator);
            AddUtility(skillLocator);
            AddSpecial(skillLocator);
        }

        /// <summary>
        /// The primary has zero stock, zero recharge and zero stock consumption, so stock never
        /// gates it. It runs on the "Weapon" state machine rather than "NoMovement", and no kiCost
        /// is set, so it keeps DBZSkillDef's own default.
        /// </summary>
        private static void AddPrimary(SkillLocator skillLocator)
        {
            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "Weapon";
            skillDef.activationState = new SerializableEntityStateType(typeof(DBZMeleeSkillState));
            skillDef.baseMaxStock = 0;
            skillDef.baseRechargeInterval = 0f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 0;
            skillDef.requiredStock = 0;
            skillDef.stockToConsume = 0;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("primary");
            skillDef.skillDescriptionToken = "DBZ_MELEE_SKILL_DESCRIPTION";
            skillDef.skillName = "COOLER_M1";
            skillDef.skillNameToken = "COOLER_M1";

            ContentAddition.AddSkillDef(skillDef);

            // All four forms build their primary through this helper, each on its own body and
            // with a new def instance.
            skillLocator.primary = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.primary.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.primary.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);
        }

        /// <summary>
        /// Builds the secondary for the base and Final forms: DeathBeamState in the slot and
        /// ChargeDeathCrasher as the switch. Both have a 6 s recharge and a 0.2 Ki cost. It ends by
        /// adding a SkillSwitchBehaviour with the pair. AddSpecial in this kit has no switch
        /// partner and never reads that behaviour.
        /// </summary>
        private static void AddSecondary(SkillLocator skillLocator)
        {
            SkillDef skillDef1 = null;
            SkillDef skillDef2 = null;

            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(DeathBeamState));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = deathBeamIcon;
            skillDef.skillDescriptionToken = "DBZ_DEATHBEAM_DESCRIPTION";
            skillDef.skillName = "DBZ_DEATHBEAM_NAME";
            skillDef.skillNameToken = "DBZ_DEATHBEAM_NAME";
            skillDef.kiCost = 0.200f;
            skillDef1 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.secondary.SetFieldValue("_skillFamily", family);
            var newfamily = skillLocator.secondary.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);


            skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(ChargeDeathCrasher));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 6f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("secondaryalt");
            skillDef.skillDescriptionToken = "COOLER_DC_DESCRIPTION";
            skillDef.skillName = "COOLER_DC";
            skillDef.skillNameToken = "COOLER_DC";
            skillDef.kiCost = 0.200f;
            skillDef.isSwitch = true;
            skillDef.keywordTokens = skillDef.newKeywordTokens;
            skillDef2 = skillDef;

            ContentAddition.AddSkillDef(skillDef);

            GenericSkill switchSkill = skillLocator.gameObject.AddComponent<GenericSkill>();
            family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            switchSkill.SetFieldValue("_skillFamily", family);
            newfamily = switchSkill.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);

            // For the base and Final forms, only the secondary list of this behaviour is set,
            // since AddSpecial builds no switch pair.
            SkillSwitchBehaviour skillSwitch = skillLocator.gameObject.AddComponent<SkillSwitchBehaviour>();
            skillSwitch.secondarySkillDefList = new List<SkillDef>() { skillDef1, skillDef2 };
        }

        /// <summary>
        /// The utility is the Ki charge: zero stock like the primary, isKiCharge set and no kiCost
        /// assigned. Every form calls this helper, getting its own def instance.
        /// </summary>
        private static void AddUtility(SkillLocator skillLocator)
        {
            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(BaseKiState));
            skillDef.baseMaxStock = 0;
            skillDef.baseRechargeInterval = 0f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 0;
            skillDef.requiredStock = 0;
            skillDef.stockToConsume = 0;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
            skillDef.skillDescriptionToken = "DBZ_KICHARGE_DESCRIPTION";
            skillDef.skillName = "DBZ_KICHARGE_NAME";
            skillDef.skillNameToken = "DBZ_KICHARGE_NAME";
            skillDef.isKiCharge = true;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.utility = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.utility.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.utility.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            ContentAddition.AddSkillFamily(newfamily);
        }

        /// <summary>
        /// Builds the special for the base and Final forms: a single Special state def with one
        /// stock, a 12 s recharge that starts when the skill ends and a 0.55 Ki cost. No switch
        /// partner is made, so these forms have no special pair in SkillSwitchBehaviour.
        /// </summary>
        private static void AddSpecial(SkillLocator skillLocator)
        {
            DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
            skillDef.activationStateMachineName = "NoMovement";
            skillDef.activationState = new SerializableEntityStateType(typeof(Special));
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = true;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = supernovaIcon;
            skillDef.skillDescriptionToken = "DBZ_SUPERNOVA_SKILL_DESCRIPTION";
            skillDef.skillName = "DBZ_SUPERNOVA_SKILL_NAME";
            skillDef.skillNameToken = "DBZ_SUPERNOVA_SKILL_NAME";
            skillDef.kiCost = 0.55f;

            ContentAddition.AddSkillDef(skillDef);

            skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>();
            var family = ScriptableObject.CreateInstance<SkillFamily>();
            family.variants = new SkillFamily.Variant[1];
            skillLocator.special.SetFieldValue("_skillFamily", family);
            SkillFamily newfamily = skillLocator.special.skillFamily;

            newfamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            };

            // Registering the family adds it to R2API content alongside the def registered above.
            ContentAddition.AddSkillFamily(newfamily);
        }
    }
}
