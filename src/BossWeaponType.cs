/// <summary>
/// Bombs a boss throws; the value less one indexes BossAttackInfoManager.WeaponPrefabLst.
/// </summary>
public enum BossWeaponType
{
    Bomb1 = 1,
    Bomb2,
    Bomb3,
    Bomb4,
}
