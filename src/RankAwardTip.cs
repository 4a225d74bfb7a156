/*
 * Fills and shows rank popups. ShowRankUpAward shows the place reached and the name overtaken.
 * AwardShow adds up the rewards for every rank climbed: gold and gems merge into one icon each,
 * and each chip reward takes its own slot. setAwardIcon then shows only the filled slots, spread
 * evenly between leftPosX and rightPosX.
 */
using UnityEngine;

public class RankAwardTip:MonoBehaviour
{
    #region Instance Filed
    [SerializeField]
    TweenScale rankAwardTween;

    [SerializeField]
    GameObject rank123;
    [SerializeField]
    UISprite rank123Pic;
    [SerializeField]
    UILabel rank123Txt;
    [SerializeField]
    GameObject rank45;
    [SerializeField]
    UISprite rank45Pic;
    [SerializeField]
    UILabel awardDesc;
    [SerializeField]
    UISprite[] awardPic;
    [SerializeField]
    UILabel[] awardTxt;
    /// <summary>
    /// Horizontal range for award icons. A single icon sits at the midpoint, which is 0 with the
    /// defaults.
    /// </summary>
    [SerializeField]
    float leftPosX=-140;
    [SerializeField]
    float rightPosX=140;

    [SerializeField]
    GameObject firstAwardObj;
    [SerializeField]
    UIAtlas mainPanelAtlas;
    [SerializeField]
    UIAtlas otherPanelAtlas;
    [SerializeField]
    UIAtlas tutorialAtlas;
    #endregion

    #region Instance Method
    public void ShowRankUpAward(int _roleNum,string _name)
    {
        // The bracketed hex codes are NGUI color tags that color the overtaken name apart from the
        // surrounding text.
        awardDesc.SetText("[008370]您的名次超过了[-][f42f01]" + _name + "[-][008370]，\n成为：[-]");
        if (_roleNum <= 3)
        {
            rank123.SetActive(true);
            rank45.SetActive(false);
            // The sprite name is built from the place, for example place 2 gives "Icon_Num2". The
            // text label is set only for 1 to 3.
            rank123Pic.spriteName = "Icon_Num" + _roleNum;
            switch (_roleNum)
            {
                case 1: rank123Txt.SetText("第一名"); break;
                case 2: rank123Txt.SetText("第二名"); break;
                case 3: rank123Txt.SetText("第三名"); break;
            }
        }
        else
        {
            rank123.SetActive(false); rank45.SetActive(true);
            rank45Pic.spriteName = "Icon_Num" + _roleNum;
        }
        gameObject.SetActive(true);
        rankAwardTween.PlayForward();
    }

    /// <summary>
    /// Hides slots from the end down to _typeNumebr, then shows and places the first _typeNumebr
    /// slots. Example with the defaults and 3 icons: the step is 280 / 2 = 140, so x is -140, 0,
    /// 140. A value of 0 hides all slots, and one above awardPic.Length throws.
    /// </summary>
    void setAwardIcon(int _typeNumebr)
    { 
        for (int i = awardPic.Length - 1; i >= _typeNumebr; i--)
        {
            awardPic[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _typeNumebr; i++)
        {
            awardPic[i].gameObject.SetActive(true);
            // Scale is set to 0.1 × (6 + n), so it stays the same across calls.
            // For n = 2 the scale is 0.8.
            awardPic[i].transform.localScale = new Vector3(0.1f * (6 + _typeNumebr), 0.1f * (6 + _typeNumebr),1); 
            // The single-icon case avoids dividing by zero when _typeNumebr is 1.
            float posX = _typeNumebr > 1 ? leftPosX + (rightPosX - leftPosX) / (_typeNumebr - 1) * i : (leftPosX + rightPosX) / 2;
            awardPic[i].transform.localPosition = new Vector3(posX, awardPic[i].transform.localPosition.y, 0);
        }
    }
    /// <summary>
    /// Notifies the rank panel, then hides the popup.
    /// </summary>
    public void Invoke_RankAwardOK()
    {
        RankPanelLogic.m_pIns.Invoke_RankAwardOK();
        gameObject.SetActive(false); 
    }
    
    public void AwardShow(int _lastRank,int _bestRank)
    {
        // AwardShow fills the slots with the popup hidden and does not show it itself.
        gameObject.SetActive(false);
        // Climbing from 2nd to 1st shows the dedicated first-place object, and setAwardIcon(0)
        // hides every icon slot.
        if (_bestRank == 1 && _lastRank == 2)
        {
            firstAwardObj.SetActive(true);
            setAwardIcon(0); 
        }
        else
        {
            firstAwardObj.SetActive(false);  
            int awardIndex = 0;
            int totalCoin = 0;
            int totalDiam = 0;
            //本次排名奖励
            for (int curRank = _lastRank; curRank > _bestRank; curRank--)
            {
                // Example: last rank 5 and best rank 2 read entries 3, 2 and 1. If the last rank
                // is not worse than the best, the loop is skipped and all slots stay hidden.
                RankAward curAward = RankInfo.RankConfigLst[curRank - 2].Award;
                if (curAward.Coin != 0)
                {
                    // The first nonzero gold reward takes the next slot. Later ones add to the
                    // total in that slot. For example, 100 then 50 gives one gold icon labelled
                    // 150.
                    if (totalCoin == 0)
                    {
                        awardPic[awardIndex].SetSpriteDynamicMax(mainPanelAtlas, "ICON_Gold", 116, 85);
                        totalCoin += curAward.Coin;
                        awardTxt[awardIndex].SetText(totalCoin);
                        awardIndex++;
                    }
                    else
                    {
                        // The gold slot is found again by its sprite name, so this name must match
                        // the one set just above.
                        for (int i = 0; i < awardIndex; i++)
                        {
                            if (awardPic[i].spriteName == "ICON_Gold")
                            {
                                totalCoin += curAward.Coin;
                                awardTxt[i].SetText(totalCoin); 
                            }
                        }
                    }

                }
                if (curAward.Gem != 0)
                {
                    // Gems follow the same merge rule as gold, using their own sprite name to find
                    // the slot.
                    if (totalDiam == 0)
                    {
                        awardPic[awardIndex].SetSpriteDynamicMax(otherPanelAtlas, "ICON_A box of Lollipop", 91);
                        totalDiam += curAward.Gem;
                        awardTxt[awardIndex].SetText(totalDiam);
                        awardIndex++;
                    }
                    else
                    {
                        for (int i = 0; i < awardIndex; i++)
                        {
                            if (awardPic[i].spriteName == "ICON_A box of Lollipop")
                            {
                                totalDiam += curAward.Gem;
                                awardTxt[i].SetText(totalDiam);
                            }
                        }
                    }

                }
                // Chip rewards are not merged, so each rank with a chip takes a new slot. Only
                // MotherChip and XiaoMingChip set a sprite here, while the count label is set for
                // any chip type.
                if (curAward.ChipObj!=null&&curAward.ChipObj.CCount != 0)
                {
                    switch (curAward.ChipObj.CType)
                    {
                        case ChipType.MotherChip:
                            awardPic[awardIndex].SetSpriteDynamicMax(tutorialAtlas, "Fragment_Mum", 91);
                            break;
                        case ChipType.XiaoMingChip:
                            awardPic[awardIndex].SetSpriteDynamicMax(tutorialAtlas, "Fragment_Xiaoming", 91);
                            break;
                    }
                    awardTxt[awardIndex].SetText(curAward.ChipObj.CCount);
                    awardIndex++;
                } 
            }
            // Shows exactly the number of slots filled above.
            setAwardIcon(awardIndex);
        }
    }
    #endregion
}
