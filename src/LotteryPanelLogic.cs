using UnityEngine;

/// <summary>
/// Lottery panel window; it has no behaviour of its own.
/// </summary>
public class LotteryPanelLogic : BaseWin
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
