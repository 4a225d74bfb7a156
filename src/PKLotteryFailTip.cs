/*
 * Lottery failure popup with two variants, a network error and the daily draw limit. Each one
 * opens the popup and swaps the title sprite and message.
 */
using UnityEngine;

public class PKLotteryFailTip : MonoBehaviour
{
    #region Instance Filed
    [SerializeField]
    UISprite noPriceTitle;
    [SerializeField]
    UILabel noPriceTxt;
    #endregion

    #region Instance Method
    /// <summary>
    /// Both variants are virtual, so a subclass can override the shown content.
    /// </summary>
    public virtual void LotteryFailNet()
    {
        gameObject.SetActive(true);
        noPriceTitle.spriteName = "Text_Check";
        noPriceTxt.SetText("咦，网络好像有问题？快去更换信号通畅的网络吧！");
    }

    public virtual void LotteryFailNum()
    {
        gameObject.SetActive(true);
        noPriceTitle.spriteName = "Text_Over";
        noPriceTxt.SetText("今天的抽奖次数已达到上限，请明天再来吧！");
    }

    public void Invoke_ClosePop()
    {
        gameObject.SetActive(false);
    }
    #endregion
}
