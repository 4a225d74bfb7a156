using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The tutorial's dialogs and its guide finger. DialogIndex tells how far the tutorial has got:
/// it is the number of the last step dialog shown (CSV/TutorialDialog holds their texts):
///   0 the start screen's welcome, 1-3 the first run's jump, left and right lessons,
///   4 the key node (the controls are learnt; the run goes on to the finish line),
///   10 the finish line, 14-16 the forced upgrades that follow,
///   16 is also the boss node: the next run is the boss run, with its lessons 17 and 18,
///   20 the last word, on dying in the boss run once its lessons are done.
/// TutorialManager decides when each dialog shows and what its closing does.
/// </summary>
public class TutorialDialogManager : MonoBehaviour
{
    public static TutorialDialogManager m_pIns = null;

    /// <summary>
    /// Raised on every change of DialogIndex, with the new index, which is saved so that a restart
    /// resumes the tutorial where it was.
    /// </summary>
    public static event Action<int> OnDialogIndexChangeEvent;

    /// <summary>
    /// Z of the first run's finish line, on its last road: past where the key node comes.
    /// </summary>
    public static readonly float FinishLinePosZ = 300f;

    public readonly int TutorialKeyNode = 4;
    public readonly int TutorialBossNode = 16;

    /// <summary>
    /// The dialog bubbles, two per speaking Role: [role*2-2] on the left, [role*2-1] on the right.
    /// Each has a "Content" label and a "Mask" button that closes it.
    /// </summary>
    public List<GameObject> DialogPrefabLst;

    /// <summary>
    /// The guide finger that points at the button the player must press.
    /// </summary>
    [SerializeField]
    private Animation fingerAnim;

    private const string CONTENT_FILE = "CSV/TutorialDialog";
    private const string DIALOG_INDEX_KEY = "TutorialDialogIndex";
    private IDictionary<int, TutroailDialogContnet> contentMap;

    private int dialogIndex = 0;
    private GameObject dialogObj;
    private int shownIndex;

    public int DialogIndex
    {
        get { return dialogIndex; }
        set
        {
            dialogIndex = value;
            LocalInfoLogic.m_pIns.SetInt(DIALOG_INDEX_KEY, dialogIndex);
            if (OnDialogIndexChangeEvent != null)
            {
                OnDialogIndexChangeEvent(dialogIndex);
            }
        }
    }

    void Awake()
    {
        m_pIns = this;
        dialogIndex = LocalInfoLogic.m_pIns.GetInt(DIALOG_INDEX_KEY, 0);
        ResetForceClick();
    }

    public bool FinishKeyNode()
    {
        return DialogIndex >= TutorialKeyNode;
    }

    /// <summary>
    /// Reads the dialog texts, once.
    /// </summary>
    public void LoadTutorialInfo()
    {
        if (contentMap != null)
        {
            return;
        }
        contentMap = new Dictionary<int, TutroailDialogContnet>();
        foreach (TutroailDialogContnet _content in CSVTools.LoadAndAnalyse<TutroailDialogContnet>(CONTENT_FILE))
        {
            if (!contentMap.ContainsKey(_content.Index))
            {
                contentMap.Add(_content.Index, _content);
            }
        }
    }

    /// <summary>
    /// Moves the tutorial on to step _index and shows its dialog.
    /// </summary>
    public void TutorialDialogLogic(int _index)
    {
        DialogIndex = _index;
        showDialog(_index);
    }

    /// <summary>
    /// Shows dialog _index as an aside, leaving DialogIndex where it is.
    /// </summary>
    public void TutorialDialogLogicNew(int _index)
    {
        showDialog(_index);
    }

    /// <summary>
    /// A tap on the dialog: the first shows the whole text, the next closes the dialog and runs
    /// its step's action.
    /// </summary>
    public void Invoke_NextAction()
    {
        if (dialogObj == null)
        {
            return;
        }
        if (!UIDialogShow.m_pIns.ShowOver)
        {
            UIDialogShow.m_pIns.ShowTextAll();
            return;
        }
        closeDialog();
        TutorialManager.m_pIns.FinishDialog(shownIndex);
    }

    /// <summary>
    /// Points the finger at a screen position with one of its animations.
    /// </summary>
    public void ForceClick(Vector3 _pos, string _animName)
    {
        fingerAnim.gameObject.SetActive(true);
        fingerAnim.transform.localPosition = _pos;
        fingerAnim.Play(_animName);
    }

    public void ResetForceClick()
    {
        fingerAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the first run's lessons: the open dialog, the finger and any waiting lesson go. The
    /// caller then moves DialogIndex on.
    /// </summary>
    public void SkipTutorial()
    {
        closeDialog();
        ResetForceClick();
        TutorialManager.m_pIns.ResetAllTutorial();
    }

    private void showDialog(int _index)
    {
        LoadTutorialInfo();
        closeDialog();
        shownIndex = _index;

        TutroailDialogContnet _content = contentMap[_index];
        int _prefabIndex = (int)_content.DialogRoleType * 2 - (_content.IsRight ? 1 : 2);
        GameObject _prefab = DialogPrefabLst[_prefabIndex];
        dialogObj = (GameObject)Instantiate(_prefab);
        dialogObj.transform.parent = transform;
        dialogObj.transform.localPosition = _prefab.transform.localPosition;
        dialogObj.transform.localScale = Vector3.one;

        UIDialogShow.m_pIns.SetStr(_content.DialogContent, dialogObj.transform.FindChild("Content").GetComponent<UILabel>());
        UIButton _mask = dialogObj.transform.FindChild("Mask").GetComponent<UIButton>();
        _mask.onClick.Add(new EventDelegate(this, "Invoke_NextAction"));
    }

    private void closeDialog()
    {
        if (dialogObj != null)
        {
            Destroy(dialogObj);
            dialogObj = null;
        }
    }
}
