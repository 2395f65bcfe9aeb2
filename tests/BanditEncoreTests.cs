using System;
using System.IO;
using BanditEncore;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using Xunit;

// The stand-ins keep static state (assets, events, NetworkServer.active), so every test is in
// this one class and none runs beside another.
public class BanditEncoreTests
{
    private static SkillFamily Family()
    {
        return Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Bandit2/Bandit2Body.prefab").WaitForCompletion().GetComponent<SkillLocator>().special.skillFamily;
    }

    private static void Awake()
    {
        new GameObject().AddComponent<BanditEncorePlugin>().Awake();
    }

    private static SkillDef Encore()
    {
        // Every Awake appends a variant, so [^1] is always the newest Encore.
        Awake();
        return Family().variants[^1].skillDef;
    }

    private static CharacterBody Spawn(CharacterMaster master, SkillDef special, int skulls)
    {
        GameObject gameObject = new GameObject();
        CharacterBody body = gameObject.AddComponent<CharacterBody>();
        body.master = master;
        body.skillLocator = gameObject.AddComponent<SkillLocator>();
        body.skillLocator.special = gameObject.AddComponent<GenericSkill>();
        body.skillLocator.special.baseSkill = special;
        // Skulls are added before Start, so the start event sees a body that already has them.
        for (int i = 0; i < skulls; i++)
        {
            body.AddBuff(RoR2Content.Buffs.BanditSkull);
        }
        body.Start();
        return body;
    }

    private static int SkullsAfterRespawn(SkillDef special, int skullsBefore, int skullsAtStart)
    {
        CharacterMaster master = new GameObject().AddComponent<CharacterMaster>();
        Spawn(master, special, skullsBefore).OnDestroy();
        return Spawn(master, special, skullsAtStart).GetBuffCount(RoR2Content.Buffs.BanditSkull);
    }

    [Fact]
    public void AwakeAppendsEncore()
    {
        SkillFamily.Variant[] before = Family().variants;
        Awake();
        SkillFamily.Variant[] after = Family().variants;
        // Every earlier variant must be unchanged, including ones appended by earlier tests, since
        // the family lives in static assets.
        Assert.Equal(before, after[..^1]);
        SkillDef encore = after[^1].skillDef;
        Assert.Equal(("DesperadoChange", "BANDIT_SPECIAL_NAME", "BANDIT_SPECIAL_DESCRIPTION", typeof(PrepEncore), 8f), (encore.name, encore.skillNameToken, encore.skillDescriptionToken, encore.activationState.stateType, encore.baseRechargeInterval));
        Assert.Equal("Encore", LanguageAPI.tokens["BANDIT_SPECIAL_NAME"]);
        Assert.Contains("200% damage", LanguageAPI.tokens["BANDIT_SPECIAL_DESCRIPTION"]);
        Assert.Contains(">5%<", LanguageAPI.tokens["BANDIT_SPECIAL_DESCRIPTION"]);
        Assert.Contains(encore, ContentAddition.skillDefs);
        Assert.Contains(typeof(PrepEncore), ContentAddition.entityStates);
        Assert.Contains(typeof(FireEncore), ContentAddition.entityStates);
    }

    [Fact]
    public void AwakeWithoutDesperadoAddsNothing()
    {
        SkillFamily family = Family();
        SkillFamily.Variant[] vanilla = family.variants;
        // Replaces the family with variants that hold no Desperado. The finally restores the
        // vanilla array and the console even when an assert fails, since later tests share both.
        family.variants = new[] { new SkillFamily.Variant(), new SkillFamily.Variant { skillDef = new SkillDef() } };
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Awake();
            Assert.Equal(2, family.variants.Length);
        }
        finally
        {
            Console.SetOut(console);
            family.variants = vanilla;
        }
        Assert.Contains("[Error: BanditEncore] Couldn't find vanilla Desperado", log.ToString());
    }

    [Fact]
    public void EncoreShotGrowsWithSkulls()
    {
        SkillDef encore = Encore();
        CharacterBody body = Spawn(null, encore, 3);
        body.damage = 10f;
        PrepEncore prep = (PrepEncore)Activator.CreateInstance(encore.activationState.stateType);
        FireEncore fire = Assert.IsType<FireEncore>(prep.GetNextState());
        fire.characterBody = body;
        BulletAttack bulletAttack = new BulletAttack();
        fire.ModifyBullet(bulletAttack);
        // 23 matches the description's 200% raised 5% per skull: 10 × 2 × (1 + 3 × 0.05), compared
        // to 4 decimal places.
        Assert.Equal(23f, bulletAttack.damage, 4);
    }

    [Fact]
    public void SkullsSurviveDeath()
    {
        NetworkServer.active = true;
        Assert.Equal(3, SkullsAfterRespawn(Encore(), 3, 0));
    }

    [Fact]
    public void SkullsAreNotRestoredOnClientsWithoutEncoreOrWhenAlreadyThere()
    {
        SkillDef encore = Encore();
        // Each case dies with 3 skulls: on a client, or with vanilla Desperado as the special,
        // nothing comes back. A body that starts at 5 keeps 5 and gains none.
        NetworkServer.active = false;
        Assert.Equal(0, SkullsAfterRespawn(encore, 3, 0));
        NetworkServer.active = true;
        Assert.Equal(0, SkullsAfterRespawn(Family().variants[0].skillDef, 3, 0));
        Assert.Equal(5, SkullsAfterRespawn(encore, 3, 5));
    }
}
