// Stand-in for R2API, the modding library: registries that keep what a plug-in adds (language
// tokens, sound banks, content, stat hooks), prefab cloning, and the reflection helper.
// Only the members the plug-in, DBZUtils' stand-in and the example use.
using System;
using System.Collections.Generic;
using System.Reflection;
using EntityStates;
using RoR2;
using RoR2.Skills;
using UnityEngine;

namespace R2API
{
    public static class LanguageAPI
    {
        public static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        public static void Add(string key, string value)
        {
            tokens[key] = value;
        }
    }

    public static class SoundAPI
    {
        public static readonly List<byte[]> SoundBanks = new List<byte[]>();
    }

    public static class PrefabAPI
    {
        /// <summary>
        /// registerNetwork is ignored in this stub; in R2API, when it is true, the clone is also
        /// registered as a networked prefab.
        /// </summary>
        public static GameObject InstantiateClone(GameObject original, string newName, bool registerNetwork)
        {
            GameObject clone = UnityEngine.Object.Instantiate(original);
            clone.name = newName;
            return clone;
        }
    }

    public static class ContentAddition
    {
        public static readonly List<GameObject> bodies = new List<GameObject>();
        public static readonly List<SurvivorDef> survivorDefs = new List<SurvivorDef>();
        public static readonly List<GameObject> projectiles = new List<GameObject>();
        public static readonly List<SkillDef> skillDefs = new List<SkillDef>();
        public static readonly List<SkillFamily> skillFamilies = new List<SkillFamily>();
        public static readonly List<Type> entityStates = new List<Type>();

        public static void AddBody(GameObject bodyPrefab)
        {
            bodies.Add(bodyPrefab);
        }

        public static void AddSurvivorDef(SurvivorDef survivorDef)
        {
            survivorDefs.Add(survivorDef);
        }

        public static void AddProjectile(GameObject projectilePrefab)
        {
            projectiles.Add(projectilePrefab);
        }

        public static void AddSkillDef(SkillDef skillDef)
        {
            skillDefs.Add(skillDef);
        }

        public static void AddSkillFamily(SkillFamily skillFamily)
        {
            skillFamilies.Add(skillFamily);
        }

        public static SerializableEntityStateType AddEntityState<T>(out bool wasAdded) where T : EntityState
        {
            wasAdded = !entityStates.Contains(typeof(T));
            if (wasAdded)
                entityStates.Add(typeof(T));
            return new SerializableEntityStateType(typeof(T));
        }
    }

    public static class RecalculateStatsAPI
    {
        public class StatHookEventArgs : EventArgs
        {
        }

        public delegate void StatHookEventHandler(CharacterBody sender, StatHookEventArgs args);

        public static readonly List<StatHookEventHandler> statHooks = new List<StatHookEventHandler>();

        /// <summary>
        /// Handlers are only stored in this stub; R2API calls each one whenever a body recalculates
        /// its stats.
        /// </summary>
        public static event StatHookEventHandler GetStatCoefficients
        {
            add { statHooks.Add(value); }
            remove { statHooks.Remove(value); }
        }
    }
}

namespace R2API.Utils
{
    public enum CompatibilityLevel
    {
        EveryoneMustHaveMod
    }

    public enum VersionStrictness
    {
        EveryoneNeedSameModVersion
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NetworkCompatibility : Attribute
    {
        /// <summary>
        /// The arguments are discarded here, whereas R2API reads this attribute to decide the mod's
        /// network compatibility.
        /// </summary>
        public NetworkCompatibility(CompatibilityLevel compatibility, VersionStrictness versionStrictness)
        {
        }
    }

    public static class Reflection
    {
        // Sets an instance field by name, private ones and those of base classes included.
        public static void SetFieldValue<TValue>(this object instance, string fieldName, TValue value)
        {
            for (Type type = instance.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(instance, value);
                    return;
                }
            }
            throw new MissingFieldException(instance.GetType().FullName, fieldName);
        }
    }
}

// The plug-in imports these namespaces without using anything in them yet; one empty type each
// lets the using lines resolve.
namespace R2API.Networking
{
    public static class NetworkingAPI
    {
    }
}

namespace R2API.Networking.Interfaces
{
    public interface INetMessage
    {
    }
}

namespace R2API.ContentManagement
{
    public static class R2APIContentManager
    {
    }
}
