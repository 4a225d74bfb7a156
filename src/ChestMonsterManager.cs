/*
 * Holds one ChestMonsterConfig, created on first read and then reused, which other code reaches
 * through Singleton<ChestMonsterManager>.
 */
using UnityEngine;

public class ChestMonsterManager
{
    #region 数据加工
    private ChestMonsterConfig chestMonsterConfig;
    public ChestMonsterConfig ChestMonsterConfig
    {
        get
        {
            if (null == chestMonsterConfig)
            {
                chestMonsterConfig = new ChestMonsterConfig();
            }

            return chestMonsterConfig;
        }
    }
    #endregion
}
