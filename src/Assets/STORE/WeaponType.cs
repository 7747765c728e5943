namespace Assets.STORE
{
    /// <summary>
    /// Inventory keys are built from these names.
    /// </summary>
    public enum WeaponType
    {
        Axe,
        Katana,
        Shotgun,
        MP5,
        AK47
    }
}
