/// <summary>
/// Lazily created singleton holding the strings compared against collision tags and prefab names.
/// </summary>
public class CommonStr
{
    CommonStr() { }
    private static CommonStr instance;
    private static readonly object lockHelper = new object();
    public static CommonStr Instance
    {
        get
        {
            if (instance == null)
            {
                lock (lockHelper)
                {
                    // Checked again inside the lock so two threads that both saw null before
                    // locking still create only one instance.
                    if (instance == null)
                    {
                        instance = new CommonStr();
                    }
                }
            }
            return CommonStr.instance;
        }
        private set { }
    }

    #region 碰撞用的字符串

    /// <summary>
    /// 花车碰撞字符串
    /// </summary>
    public string FlowerCarStr = "FlowerCar";

    /// <summary>
    /// These are mutable instance fields, so a value changed at runtime is seen by every caller of
    /// Instance.
    /// </summary>
    public string CarStr = "Car";

    public string BridgeStr = "Bridge";

    /// <summary>
    /// 死亡地面碰撞字符串
    /// </summary>
    public string DeathStr = "Death";

    /// <summary>
    /// 敌人碰撞字符串
    /// </summary>
    public string RivalStr = "Rival";

    public string PlayerStr = "Player";

    /// <summary>
    /// 武器碰撞字符串
    /// </summary>
    public string WeaponStr = "Weapon";

    /// <summary>
    /// Boss武器碰撞字符串
    /// </summary>
    public string BossWeaponStr = "BossWeapon";

    /// <summary>
    /// 反弹障碍物
    /// </summary>
    public string BounceTrickStr = "BounceTrick";

    /// <summary>
    /// 反弹解除
    /// </summary>
    public string DeBounceTrickStr = "DeBounceTrick";

    /// <summary>
    /// 加速
    /// </summary>
    public string AccelerateTrickStr = "AccelerateTrick";

    /// <summary>
    /// 减速
    /// </summary>
    public string DecelerateTrickStr = "DecelerateTrick";

    /// <summary>
    /// 泥潭障碍
    /// </summary>
    public string MudTrickStr = "MudTrick";

    /// <summary>
    /// 缓速减速
    /// </summary>
    public string SlowActionStr = "SlowAction";

    #endregion

    #region 预设物体名称

    /// <summary>
    /// 小怪
    /// </summary>
    public string Monster = "ChestMonster";

    #endregion
}
