// Stand-in for the game (namespaces RoR2 and EntityStates): the body components the plug-in sets
// up, state machines that run entity states, skill slots that enter their skill's state, and a
// projectile spawner. Only the members the plug-in and its example use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
    public class CharacterBody : MonoBehaviour
    {
        [Flags]
        public enum BodyFlags
        {
            None = 0,
            ImmuneToExecutes = 1
        }

        public string baseNameToken;
        public string subtitleNameToken;
        public BodyFlags bodyFlags;
        public bool rootMotionInMainState;
        public float mainRootSpeed;
        public float baseMaxHealth;
        public float levelMaxHealth;
        public float baseRegen;
        public float levelRegen;
        public float baseMaxShield;
        public float levelMaxShield;
        public float baseMoveSpeed;
        public float levelMoveSpeed;
        public float baseAcceleration;
        public float baseJumpPower;
        public float levelJumpPower;
        public float baseDamage;
        public float levelDamage;
        public float baseAttackSpeed;
        public float levelAttackSpeed;
        public float baseCrit;
        public float levelCrit;
        public float baseArmor;
        public float levelArmor;
        public int baseJumpCount;
        public float sprintingSpeedMultiplier;
        public bool wasLucky;
        public bool hideCrosshair;
        public HullClassification hullClassification;
        public Texture portraitIcon;
        public bool isChampion;
        public Component currentVehicle;
        public uint skinIndex;
        public GameObject preferredPodPrefab;
        public Color bodyColor;
        public Transform aimOriginTransform;
    }

    public enum HullClassification
    {
        Human
    }

    public class SurvivorDef : ScriptableObject
    {
        public string cachedName;
        public GameObject bodyPrefab;
        public string descriptionToken;
        public string outroFlavorToken;
        public string mainEndingEscapeFailureFlavorToken;
        public Color primaryColor;
        public float desiredSortPosition;
        public bool hidden;
    }

    public class CharacterModel : MonoBehaviour
    {
        public struct RendererInfo
        {
            public bool ignoreOverlays;
        }

        // A blank placeholder model has no renderers.
        public RendererInfo[] baseRendererInfos = new RendererInfo[0];
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelBaseTransform;
    }

    public class CharacterDeathBehavior : MonoBehaviour
    {
        public EntityStates.SerializableEntityStateType deathState;
    }

    public class SkillLocator : MonoBehaviour
    {
        public struct PassiveSkill
        {
            public bool enabled;
        }

        public GenericSkill primary;
        public GenericSkill secondary;
        public GenericSkill utility;
        public GenericSkill special;
        public PassiveSkill passiveSkill;
    }

    // Runs one entity state at a time: enters it, ticks it each fixed step, and goes back to the
    // main state when the state asks for it.
    public class EntityStateMachine : MonoBehaviour
    {
        public string customName;
        public EntityStates.SerializableEntityStateType initialStateType;
        /// <summary>
        /// initialStateType is never entered in this stub, so state stays null until the first
        /// SetNextState; the game enters the initial state when the machine starts.
        /// </summary>
        public EntityStates.SerializableEntityStateType mainStateType;

        public EntityStates.EntityState state { get; private set; }

        public static EntityStateMachine FindByCustomName(GameObject gameObject, string customName)
        {
            foreach (var machine in gameObject.GetComponents<EntityStateMachine>())
                if (machine.customName == customName)
                    return machine;
            return null;
        }

        /// <summary>
        /// This stub switches states at once, whereas the game's SetNextState only queues the state
        /// and enters it on the machine's next update.
        /// </summary>
        public void SetNextState(EntityStates.EntityState nextState)
        {
            if (state != null)
                state.OnExit();
            state = nextState;
            nextState.outer = this;
            nextState.OnEnter();
        }

        public void SetNextStateToMain()
        {
            SetNextState(mainStateType.Instantiate());
        }

        // The engine's fixed-step tick.
        public void FixedUpdate()
        {
            if (state != null)
                state.FixedUpdate();
        }
    }

    public class ViewablesCatalog
    {
        public class Node
        {
            public Node(string name, bool isFolder, Node parent)
            {
            }
        }
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public string skillName;
        public string skillNameToken;
        public string skillDescriptionToken;
        public string[] keywordTokens;
        public Sprite icon;
        public string activationStateMachineName;
        public EntityStates.SerializableEntityStateType activationState;
        public EntityStates.InterruptPriority interruptPriority;
        public float baseRechargeInterval;
        public int baseMaxStock;
        public int rechargeStock;
        public int requiredStock;
        public int stockToConsume;
        public bool beginSkillCooldownOnSkillEnd;
        public bool fullRestockOnAssign;
        public bool canceledFromSprinting;
        public bool cancelSprintingOnActivation;
        public bool isCombatSkill;
        public bool mustKeyPress;
    }

    public class SkillFamily : ScriptableObject
    {
        public struct Variant
        {
            public SkillDef skillDef;
            public ViewablesCatalog.Node viewableNode;
        }

        public Variant[] variants;
    }
}

namespace RoR2
{
    using RoR2.Skills;

    // A skill slot: its skill is the family's first variant, and using it enters that skill's
    // state on the body's machine of the skill's choosing.
    public class GenericSkill : MonoBehaviour
    {
        // Set by reflection, as the plug-in does.
        SkillFamily _skillFamily = null;

        public SkillFamily skillFamily
        {
            get { return _skillFamily; }
        }

        public SkillDef skillDef
        {
            // This stub always uses the family's first variant, whereas the game uses the variant
            // the loadout chose, which may be another.
            get { return _skillFamily.variants[0].skillDef; }
        }

        /// <summary>
        /// This stub never checks stock or cooldown and always returns true; the game's
        /// ExecuteIfReady returns false without running the skill when the skill is not ready.
        /// </summary>
        public bool ExecuteIfReady()
        {
            var machine = EntityStateMachine.FindByCustomName(gameObject, skillDef.activationStateMachineName);
            machine.SetNextState(skillDef.activationState.Instantiate());
            return true;
        }
    }
}

namespace RoR2.Projectile
{
    public class ProjectileController : MonoBehaviour
    {
        public GameObject owner;
        public float damageCoefficient;
    }

    // Spawns a copy of a projectile prefab for its owner and keeps every projectile it spawned.
    public static class ProjectileManager
    {
        public static readonly List<ProjectileController> spawned = new List<ProjectileController>();

        public static ProjectileController FireProjectile(GameObject prefab, GameObject owner, float damageCoefficient)
        {
            var projectile = UnityEngine.Object.Instantiate(prefab).AddComponent<ProjectileController>();
            projectile.owner = owner;
            projectile.damageCoefficient = damageCoefficient;
            spawned.Add(projectile);
            return projectile;
        }
    }
}

namespace EntityStates
{
    using RoR2;

    public enum InterruptPriority
    {
        Any
    }

    public struct SerializableEntityStateType
    {
        public SerializableEntityStateType(Type stateType)
        {
            this.stateType = stateType;
        }

        public Type stateType { get; private set; }

        public EntityState Instantiate()
        {
            return (EntityState)Activator.CreateInstance(stateType);
        }
    }

    public class EntityState
    {
        public EntityStateMachine outer;

        public float fixedAge { get; private set; }

        public GameObject gameObject
        {
            get { return outer.gameObject; }
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void FixedUpdate()
        {
            fixedAge += Time.fixedDeltaTime;
        }
    }

    // The main state of a machine that has nothing to run.
    public class Idle : EntityState
    {
    }
}

namespace EntityStates.Commando
{
    public class DeathState : EntityState
    {
    }
}
