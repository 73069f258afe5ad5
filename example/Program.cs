// Does the loader's part and the game's: BepInEx adds the plug-in to a GameObject, then a player
// uses each form's special. Prints what the plug-in built and what the specials fired.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using Cooler;
using DBZUtils;
using R2API;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;

// Runs the plug-in's setup by adding it to a new GameObject, then prints what that setup left in
// the static R2API registries and on each body prefab. It then uses each survivor's special on the
// prefab itself and prints the projectiles the special spawned. Both loops read only what the
// setup registered, so the setup has to come first.
new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();

foreach (SurvivorDef survivor in ContentAddition.survivorDefs)
{
    CharacterBody body = survivor.bodyPrefab.GetComponent<CharacterBody>();
    SkillLocator locator = body.GetComponent<SkillLocator>();
    SkillSwitchBehaviour switches = body.GetComponent<SkillSwitchBehaviour>();
    // The token indexer throws if the plug-in never added the body's name token.
    Console.WriteLine($"{body.name}: \"{LanguageAPI.tokens[body.baseNameToken]}\", hidden {survivor.hidden}, sort position {survivor.desiredSortPosition}");
    Console.WriteLine($"  health {body.baseMaxHealth}, damage {body.baseDamage}, armor {body.baseArmor}, max ki {body.GetComponent<KiBehaviour>().maxKiValue}");
    // A null switch list prints "none" through Name, but a list with fewer than two entries
    // throws.
    Console.WriteLine($"  primary {Name(locator.primary.skillDef)}, secondary {Name(locator.secondary.skillDef)} (switch: {Name(switches.secondarySkillDefList?[1])}),"
        + $" utility {Name(locator.utility.skillDef)}, special {Name(locator.special.skillDef)} (switch: {Name(switches.specialSkillDefList?[1])})");
}
Console.WriteLine($"Sound banks: {SoundAPI.SoundBanks.Count} ({string.Join(", ", SoundAPI.SoundBanks.Select(bank => bank.Length + " bytes"))})");
Console.WriteLine($"Projectiles: {string.Join(", ", ContentAddition.projectiles.Select(projectile => projectile.name))}");
Console.WriteLine($"Tokens: {string.Join(", ", LanguageAPI.tokens.Keys)}");
Console.WriteLine($"States: {string.Join(", ", ContentAddition.entityStates.Select(state => state.Name))}");
Console.WriteLine($"Stat hooks: {RecalculateStatsAPI.statHooks.Count}");
Console.WriteLine($"Config files in {Paths.ConfigPath}: {string.Join(", ", Directory.GetFiles(Paths.ConfigPath).Select(Path.GetFileName))}");

// Each form's special, used as a player would: the animation raises the fire event once, or once
// a sphere for Unshackled Darknova, then the game ticks until the state is over.
foreach (SurvivorDef survivor in ContentAddition.survivorDefs)
{
    GenericSkill special = survivor.bodyPrefab.GetComponent<SkillLocator>().special;
    EntityStateMachine machine = EntityStateMachine.FindByCustomName(survivor.bodyPrefab, special.skillDef.activationStateMachineName);
    // The spawned count is taken before firing, so Skip(firstShot) below lists only this special's
    // projectiles.
    int firstShot = ProjectileManager.spawned.Count;
    special.ExecuteIfReady();
    var state = (BaseEventProjectileState)machine.state;
    // The skill whose name token is "COOLER_DW" gets three fire events; any other skill gets one.
    for (int shot = 0; shot < (special.skillDef.skillNameToken == "COOLER_DW" ? 3 : 1); shot++)
        state.OnFireEvent();
    // Each tick adds 0.02 s to fixedAge. With the default 2 s duration, the state hands over to
    // the machine's main state after about 100 ticks, and that ends the loop.
    while (machine.state == state)
        machine.FixedUpdate();
    Console.WriteLine($"{survivor.bodyPrefab.name} special: {state.GetType().Name}, then {machine.state.GetType().Name}");
    foreach (ProjectileController projectile in ProjectileManager.spawned.Skip(firstShot))
        Console.WriteLine($"  {projectile.name} from {projectile.GetComponent<SphereProjectileController>().parentName} at {projectile.damageCoefficient}");
}
// Reads DBZUtils' shared prefab itself, not a spawned copy of it.
Console.WriteLine($"DBZUtils' revenge ball parentName: {DBZUtils.Prefabs.revengeBallProjectile.GetComponent<SphereProjectileController>().parentName}");

static string Name(SkillDef skill)
{
    if (skill == null)
        return "none";
    // Example: a token with a language entry prints as the token followed by its quoted text, and
    // a token without one prints as the bare token.
    return LanguageAPI.tokens.TryGetValue(skill.skillNameToken, out string name) ? $"{skill.skillNameToken} \"{name}\"" : skill.skillNameToken;
}
