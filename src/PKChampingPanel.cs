/*
 * Champion screen shown when a PK model is won. It fetches the award strings for the current
 * model, shows one icon per non-empty entry and adds XiaoMing's suit bonus to metal rewards. Only
 * after the display is filled does it grant the awards, close the room, mark progress finished,
 * clear the PK history and send an analytics event.
 */
using UnityEngine;

public class PKChampingPanel : BaseWin
{
    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UILabel[] AwardName;
    public UISprite ChampingIcon;

    public static PKChampingPanel m_pIns = null;

    /// <summary>
    /// With two awards the first icon sits at x -101; with one it is centered at x 0.
    /// </summary>
    private static Vector3 TWOAWARDPOS = new Vector3(-101f, -130f, 0f);
    private static Vector3 ONEAWARDPOS = new Vector3(0f, -130f, 0f);

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow()
    {
        SoundController.m_pIns.PlaySoundByName("PK_Win");

        int _model = PKLogic.m_pIns.PKProgressInfoObj.CurModelID;
        // Each entry is either empty or "Type:amount"; the loop assumes _arr has at least as many
        // entries as AwardIcon.
        string[] _arr = PKLogic.m_pIns.GetAward(_model, 1, true);
        ChampingIcon.spriteName = IconTool.GetChampionIconName(_model, "Icon_Kindergarten");

        // The two-award layout is restored on every call, then switched to centered if any slot is
        // empty.
        AwardIcon[0].transform.localPosition = TWOAWARDPOS;
        for (int i = 0; i < AwardIcon.Length; i++)
        {
            if (_arr[i] != string.Empty)
            {
                AwardIcon[i].gameObject.SetActive(true);

                // For example "Au:100" gives ChipType.Au and a score of 100.
                string[] _currencyArr = _arr[i].Split(':');
                ChipType _type = _currencyArr[0].Convert2EnumType<ChipType>();
                MailAwardIconTools.m_pIns.SetSprite(ref AwardIcon[i], _type, ATTACHICON_TYPE.MAIN);
                int _score = int.Parse(_currencyArr[1]);

                // The bonus applies only to Ag, Au and Cu, and only while XiaoMing's PK suit
                // effect is active. It is looked up under the key hero + "_" + effect number.
                if (GameRunningData.m_pIns.UseSuitSpecialEff(GameLogicNew.RoleLogicNew.HeroType.XiaoMing, (int)GameRunningData.SuitEffectType.PK))
                {
                    if (_type == ChipType.Ag || _type == ChipType.Au || _type == ChipType.Cu)
                    {
                        _score += (int)Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[GameLogicNew.RoleLogicNew.HeroType.XiaoMing + "_" + (int)GameRunningData.SuitEffectType.PK].ConfigValue;

                    }
                }
                    
                ExMethod.SetText(AwardTxt[i], string.Empty + _score);
                ExMethod.SetText(AwardName[i], _type.GetDesc());
            }
            else
            {
                AwardIcon[i].gameObject.SetActive(false);
                AwardIcon[0].transform.localPosition = ONEAWARDPOS;
            }
        }

        //发奖～
        PKLogic.m_pIns.AcceptAwards(_arr);
        // Model ids start at 1 and RoomInfo is indexed from 0, hence _model - 1.
        PKEntrancePanelLogic.m_pIns.RoomInfo[_model - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();

        DJSEvent(_model);
    }

    public void Restart()
    {
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.ExPanel();
    }

    /// <summary>
    /// Names starting with "Fragment_", and any name not matched, get 59x62.
    /// </summary>
    Vector2 getIconSize(string _iconName)
    {
        if (_iconName.StartsWith("Fragment_"))
        {
            return new Vector2(59f, 62f);
        }
        else if (_iconName.Equals("Icon_Gold"))
        {
            return new Vector2(53f, 58f);
        }
        else if (_iconName.Equals("Icon_Candy"))
        {
            return new Vector2(46f, 60f);
        }
        
        return new Vector2(59f, 62f);
    }

    private void DJSEvent(int _roomIndex)
    {
        // Models 1 to 3 get their own event names; any other value reports the University event.
        if (_roomIndex == 1)
        {
            CollectInfoManager.instance.PKEvent("Child_Champion");
        }
        else if (_roomIndex == 2)
        {
            CollectInfoManager.instance.PKEvent("Primary_Champion");
        }
        else if (_roomIndex == 3)
        {
            CollectInfoManager.instance.PKEvent("Senior_Champion");
        }
        else
        {
            CollectInfoManager.instance.PKEvent("University_Champion");
        }
    }
}
