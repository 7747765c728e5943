using Assets.STORE;

namespace Assets
{
    /// <summary>
    /// How a zombie was killed; AIControler.Hit fills in the zombie's type.
    /// </summary>
    public class DeathInfo
    {
        public bool WasHeadShot;
        public ZombieType ZombieType;
        public WeaponType WeaponType;
    }

    /// <summary>
    /// Only Zombie walks; the other kinds stand until they run.
    /// </summary>
    public enum ZombieType
    {
        Zombie,
        Runner
    }
}
