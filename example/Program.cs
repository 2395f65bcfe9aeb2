// The start: does the host's part. As the loader it adds BanditEncorePlugin to a GameObject and
// calls Awake; as the game it reads the Encore skill, fires it, and kills and respawns its body.
using System;
using BanditEncore;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;

// Runs the Encore mod without the game. It plays the loader by building the plugin and calling
// Awake, then plays the game by reading the special variant that Awake appended to Bandit's
// prefab. It prints that variant's settings and text, fires it with no skulls and with three, then
// kills and respawns its body. Awake must run first, since the variant and its tokens exist only
// after it.
NetworkServer.active = true;
new GameObject().AddComponent<BanditEncorePlugin>().Awake();

SkillFamily.Variant[] variants = Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Bandit2/Bandit2Body.prefab").WaitForCompletion().GetComponent<SkillLocator>().special.skillFamily.variants;
// Awake appends Encore after vanilla Desperado, so the last variant is the one it added.
SkillDef encore = variants[variants.Length - 1].skillDef;
Console.WriteLine($"Special variant {variants.Length - 1}: {encore.name}, {encore.skillNameToken} / {encore.skillDescriptionToken}, activation {encore.activationState.stateType.Name}, cooldown {encore.baseRechargeInterval}s");
Console.WriteLine($"{encore.skillNameToken}: {LanguageAPI.tokens[encore.skillNameToken]}");
Console.WriteLine($"{encore.skillDescriptionToken}: {LanguageAPI.tokens[encore.skillDescriptionToken]}");

// One master serves both bodies, as it does across a death and a respawn.
CharacterMaster master = new GameObject().AddComponent<CharacterMaster>();
CharacterBody body = Spawn(master, encore);
Console.WriteLine($"Body damage {body.damage}, 0 skulls: Encore deals {Fire(body, encore)}");
for (int kill = 0; kill < 3; kill++)
{
    body.AddBuff(RoR2Content.Buffs.BanditSkull);
}
Console.WriteLine($"3 kills, 3 skulls: Encore deals {Fire(body, encore)}");
// OnDestroy raises the global destroy event and the next Start raises the start event. The new
// body starts with no skulls, so any it reports were restored on respawn, which the tests expect
// only while NetworkServer.active is true.
body.OnDestroy();
CharacterBody respawned = Spawn(master, encore);
Console.WriteLine($"Died and respawned: the new body has {respawned.GetBuffCount(RoR2Content.Buffs.BanditSkull)} skulls, Encore deals {Fire(respawned, encore)}");

static CharacterBody Spawn(CharacterMaster master, SkillDef special)
{
    GameObject gameObject = new GameObject();
    CharacterBody body = gameObject.AddComponent<CharacterBody>();
    body.master = master;
    body.damage = 10f;
    body.skillLocator = gameObject.AddComponent<SkillLocator>();
    body.skillLocator.special = gameObject.AddComponent<GenericSkill>();
    body.skillLocator.special.baseSkill = special;
    body.Start();
    return body;
}

static float Fire(CharacterBody body, SkillDef skill)
{
    // Builds the skill's activation state from its type and takes the state that follows it. Both
    // casts throw unless Encore's states are these revolver states or derive from them.
    EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver prep = (EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver)Activator.CreateInstance(skill.activationState.stateType);
    EntityStates.Bandit2.Weapon.FireSidearmSkullRevolver fire = (EntityStates.Bandit2.Weapon.FireSidearmSkullRevolver)prep.GetNextState();
    fire.characterBody = body;
    BulletAttack bulletAttack = new BulletAttack();
    fire.ModifyBullet(bulletAttack);
    return bulletAttack.damage;
}
