using UnityEngine;

/// <summary>
/// The start of the scene, where the runner stands before a run (its floor is tagged startFloor).
/// It is shown for each run and hidden once the third road is reached. When the run truly starts a
/// row of coins is laid on the first road, ahead of the start.
/// </summary>
public class SceneStartObj : MonoBehaviour
{
    public static SceneStartObj m_pIns = null;

    public int StartCoinNum = 10;
    public float StartCoinPosZ = 6.0f;
    public float StartCoinHeight = 1.0f;
    private const float COIN_SPACE = 2.0f;

    private GameObject startCoinRoot;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetActive(bool _state)
    {
        gameObject.SetActive(_state);
    }

    /// <summary>
    /// The coins are laid along the middle lane, each turned 33 degrees further, as road coins are.
    /// </summary>
    public void CreateStartCoins()
    {
        DestoryStartCoins();
        GameObject coin = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
        if (null == coin)
        {
            return;
        }
        startCoinRoot = new GameObject("StartCoins");
        for (int i = 0; i < StartCoinNum; i++)
        {
            Vector3 pos = new Vector3(0, StartCoinHeight, StartCoinPosZ + i * COIN_SPACE);
            GameObject coinObj = (GameObject)Instantiate(coin, pos, coin.transform.localRotation);
            coinObj.transform.parent = startCoinRoot.transform;
            coinObj.SendMessage("SetAngle", (float)i * 33);
        }
    }

    public void DestoryStartCoins()
    {
        if (null != startCoinRoot)
        {
            Destroy(startCoinRoot);
            startCoinRoot = null;
        }
    }
}
