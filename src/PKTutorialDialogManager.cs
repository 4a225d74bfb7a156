/*
 * Shows the PK mode tutorial dialogs. Init reads seven rows from CSV/PKTutroailDialog and pairs
 * each with the action to run when it is dismissed. TutorialDialogLogic replaces any open dialog
 * with the prefab for the row's speaker and side. A click on the dialog's mask either reveals the
 * full text or runs the row's action and then the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class PKTutorialDialogManager : MonoBehaviour
{
    public static PKTutorialDialogManager m_pIns = null;

    public List<Content> ContentLst;
    public GameObject DialogObj;

    private int dialogIndex;
    private Action callBack;

    void Awake()
    {
        m_pIns = this;
        Init();
    }

    //需要知道是左边还是右边
    private int computeIndex(Content _content)
    {
        // Two prefabs exist per role type: value 1 gives 1 when Direction is true and 0 when
        // false, and value 2 gives 3 and 2, so DialogPrefabLst must follow that order.
        int index = (int)_content.RoleType * 2 - 1;
        if (!_content.Direction)
        {
            index--;
        }
        return index;
    }

    public void TutorialDialogLogic(int _index, Action _callBack)
    {
        // These are kept in fields because the click handler later needs the row and the callback.
        dialogIndex = _index;
        callBack = _callBack;
        GameObject dialogObj = TutorialDialogManager.m_pIns.DialogPrefabLst[computeIndex(ContentLst[_index])];
        destroyDialog();
        DialogObj = (GameObject)GameObject.Instantiate(dialogObj);
        DialogObj.transform.parent = transform;
        DialogObj.transform.localPosition = new Vector3(-161, 312, 0);
        DialogObj.transform.localScale = Vector3.one;
        DialogObj.GetComponent<Animation>().Play();
        
        Transform content = DialogObj.transform.FindChild("Content");
        UIDialogShow.m_pIns.SetStr(ContentLst[_index].TalkStr, content.GetComponent<UILabel> ());
        UIButton button = DialogObj.transform.FindChild("Mask").GetComponent<UIButton>();
        //按钮需要监听下一部的动作
        button.onClick.Add(new EventDelegate(this, "Invoke_NextAction"));
        UIDialogShow.m_pIns.SetStr(ContentLst[_index].TalkStr, content.GetComponent<UILabel> ());
        // Pairs with the GameStartCloseUI call that destroyDialog makes when this dialog is later
        // closed.
        UILogic.m_pIns.GameEndOpenUI();
    }

    private void destroyDialog()
    {
        // The close call runs only when a dialog exists, matching the open call made when that
        // dialog was shown.
        if (DialogObj != null)
        {
            GameObject.Destroy(DialogObj);
            UILogic.m_pIns.GameStartCloseUI();
        }
    }

    public void Init()
    {
        //只初始化一个数据
        if (ContentLst == null)
        {
            IList<TutroailDialogContnet> contentLst =
                CSVTools.LoadAndAnalyse<TutroailDialogContnet>("CSV/PKTutroailDialog");
            // count++ consumes rows in order, so entry i uses CSV row i and the file needs at
            // least seven rows.
            int count = 0;
            ContentLst = new List<Content>()
            {
                //0
                new Content(contentLst[count++], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("TitanTutorial", 1);
                }),

                //1
                new Content(contentLst[count++], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("LightningTutorial", 1);
                }),

                //2
                new Content(contentLst[count++], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("ShieldTutorial", 1);
                }),

                //3
                new Content(contentLst[count++], () =>
                {
                    // Unlike the other entries, this one leaves the game paused and instead shows
                    // the resurrect tip and forces a revive.
                    destroyDialog ();
                    GameUIController.m_pIns.ShowTutorialResurrectTip();
                    MainPanelLogic.m_pIns.ForceRevive();
                }),

                //4
                new Content(contentLst[count++],() =>
                {
                    destroyDialog ();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("EatFruit", 1);
                }),

                //5
                new Content(contentLst[count++],() =>
                {
                    destroyDialog ();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("EatNumber", 1);
                }),

                //6
                new Content(contentLst[count++], () =>
                {
                    destroyDialog();
                    GameUIController.m_pIns.PauseGame(false);
                    LocalInfoLogic.m_pIns.SetInt("EatMonsterPauseTip", 1);
                }),
            };
        }
    }

    //让点击事件调用这个函数
    public void Invoke_NextAction()
    {
        // A first click on an unfinished line only reveals the whole text. The next click runs the
        // row's action, which closes the dialog, and then the callback.
        if (UIDialogShow.m_pIns.ShowOver)
        {
            ContentLst[dialogIndex].NextAction();
            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
}

/// <summary>
/// One dialog row: the speaking role, its side (copied from IsRight), the text and the dismiss
/// action. Invoke_NextAction calls that action without a null check, so any row that is shown needs
/// one.
/// </summary>
public struct Content
{
    public Role RoleType;
    public bool Direction;
    public string TalkStr;
    public Action NextAction;

    public Content(Role _type, bool _dir, string _str, Action _action = null)
    {
        this.RoleType = _type;
        this.Direction = _dir;
        this.TalkStr = _str;
        this.NextAction = _action;
    }

    public Content(TutroailDialogContnet _content, Action _action = null)
    {
        this.RoleType = _content.DialogRoleType;
        this.Direction = _content.IsRight;
        this.TalkStr = _content.DialogContent;
        this.NextAction = _action;
    }
}
