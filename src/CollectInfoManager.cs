/*
 * Every event method hands a fixed event name and an optional value to one private formatter, so
 * all events share one log line shape. GameLogin is static; the others are reached through the
 * lazily created instance.
 */
using UnityEngine;

/// <summary>
/// The game's analytics events. No analytics service is reached: each event is written to the
/// log with its name and value, one line per event.
/// </summary>
public class CollectInfoManager
{
    private static CollectInfoManager _instance = null;
    /// <summary>
    /// Created on the first read and kept for the rest of the program; nothing resets it.
    /// </summary>
    public static CollectInfoManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CollectInfoManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only a null value is dropped, giving e.g. "CollectInfo: GameLogin". Otherwise one space and
    /// the value's text follow, so RunningDistance(350) logs "CollectInfo: RunningDistance 350". An
    /// empty string still adds the trailing space.
    /// </summary>
    private static void log(string _event, object _value = null)
    {
        Debug.Log("CollectInfo: " + _event + (_value == null ? string.Empty : " " + _value));
    }

    #region 登录 / 引导
    /// <summary>
    /// Static, so it is called on the class and does not create the instance.
    /// </summary>
    public static void GameLogin()
    {
        log("GameLogin");
    }

    public void GuideEvent(string _step)
    {
        log("GuideEvent", _step);
    }

    public void SimpleEvent(string _name)
    {
        log("SimpleEvent", _name);
    }
    #endregion

    #region 支付 / 分享
    public void PayCancel()
    {
        log("PayCancel");
    }

    public void PayFailed(string _reason)
    {
        log("PayFailed", _reason);
    }

    public void ClickShareBtn()
    {
        log("ClickShareBtn");
    }

    public void ShareSuccess()
    {
        log("ShareSuccess");
    }
    #endregion

    #region 角色 / 服装
    public void UnlockRole(int _heroType)
    {
        log("UnlockRole", _heroType);
    }

    public void UpgradeRole(int _heroType)
    {
        log("UpgradeRole", _heroType);
    }

    public void ClickUnlickRoleInGameOver()
    {
        log("ClickUnlickRoleInGameOver");
    }

    public void BuyNewClotheEvent(string _way, string _cloth)
    {
        // The two strings are joined by a space into one value, so "shop" and "coat" log as
        // "BuyNewClotheEvent shop coat".
        log("BuyNewClotheEvent", _way + " " + _cloth);
    }
    #endregion

    #region 道具
    public void FinishBuyItem(string _item)
    {
        log("FinishBuyItem", _item);
    }

    public void FinishUseItem(string _item)
    {
        log("FinishUseItem", _item);
    }

    public void FinishUpgradeItem(string _item)
    {
        log("FinishUpgradeItem", _item);
    }
    #endregion

    #region 游戏过程
    public void LuckDraw(string _kind)
    {
        log("LuckDraw", _kind);
    }

    public void PKEvent(string _result)
    {
        log("PKEvent", _result);
    }

    public void DeadWays(string _way)
    {
        log("DeadWays", _way);
    }

    public void DeadScene(string _scene)
    {
        log("DeadScene", _scene);
    }

    /// <summary>
    /// A boxed int is never null, so a distance of 0 is still written as a value.
    /// </summary>
    public void RunningDistance(int _distance)
    {
        log("RunningDistance", _distance);
    }

    public void DISDistance(int _distance)
    {
        log("DISDistance", _distance);
    }

    public void DJSEvent(string _name)
    {
        log("DJSEvent", _name);
    }
    #endregion
}
