/*
 * Fires the modded revolver shot, whose damage grows with the body's current BanditSkull buff
 * count; PrepEncore creates it.
 */
using RoR2;

namespace BanditEncore
{
    public class FireEncore : EntityStates.Bandit2.Weapon.FireSidearmSkullRevolver
    {
        public FireEncore()
        {
            VanillaFields.CopyFrom(new EntityStates.Bandit2.Weapon.FireSidearmSkullRevolver(), this);
            // Set after the copy so the copy cannot replace it.
            damageCoefficient = BanditEncorePlugin.damageCoefficient;
        }

        public override void ModifyBullet(BulletAttack bulletAttack)
        {
            base.ModifyBullet(bulletAttack);
            int buffCount = characterBody.GetBuffCount(RoR2Content.Buffs.BanditSkull);
            // Replaces the damage set by the base call: with 10 skulls, 2 × (1 + 0.05 × 10) = 3
            // times damageStat.
            bulletAttack.damage = damageStat * damageCoefficient * (1f + BanditEncorePlugin.damagePerStack * buffCount);
        }
    }
}
