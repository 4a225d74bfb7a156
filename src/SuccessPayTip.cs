/*
 * Purchase-success popup. ShowSuccessBuy hides every icon, plays the scale tween, then shows the
 * bought amount and the icon at _index. Init must run first: it links the tween's finish to
 * PopPackageLogic.CallBack_RefreshUI and stores the logic used by the close button.
 */
using UnityEngine;

public class SuccessPayTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale successBuyTween;

    public UILabel SuccessIntroduce;
    public GameObject[] Pic_Candy, Pic_Gold;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(successBuyTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            // Rewinding before playing makes the scale animation start from its beginning each
            // time the popup opens.
            successBuyTween.ResetToBeginning();
            successBuyTween.PlayForward();
        }
    }

    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        for (int i = 0; i < Pic_Candy.Length; i++)
        {
            Pic_Candy[i].SetActive(false);
            // Pic_Gold is walked with Pic_Candy's index, so it must be at least as long.
            Pic_Gold[i].SetActive(false);
        }
        Show(true);
        if (_type == CURRENCY_TYPE.GOLD)
        {
            SuccessIntroduce.SetText("金币" + _number.ToString());
            Pic_Gold[_index].SetActive(true);
        }
        else
        {
            // The first successful non-gold purchase shows double the amount, e.g. 60 becomes 120.
            // FirstBuyGem is then set, so later purchases show the plain amount.
            if (LocalInfoLogic.m_pIns.GetInt("FirstBuyGem", 0) == 0 && PayManager.m_pIns.purchaseSuccess)
            {
                _number *= 2;
                LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);
            }

            SuccessIntroduce.SetText("棒棒糖" + _number.ToString());
            Pic_Candy[_index].SetActive(true);
        }
    }

    public void Invoke_CloseSuccessBuy()
    {
        popPackageLogic.Invoke_CloseSuccessBuy();
    }
}
