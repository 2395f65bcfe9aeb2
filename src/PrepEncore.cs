/*
 * A vanilla prep state with the same starting field values, except that GetNextState returns
 * FireEncore instead of the vanilla firing state.
 */
namespace BanditEncore
{
    public class PrepEncore : EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver
    {
        public PrepEncore()
        {
            VanillaFields.CopyFrom(new EntityStates.Bandit2.Weapon.PrepSidearmSkullRevolver(), this);
        }

        public override EntityStates.EntityState GetNextState()
        {
            return new FireEncore();
        }
    }
}
