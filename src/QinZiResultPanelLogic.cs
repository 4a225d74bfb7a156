/*
 * Shows the parent-child result in 3D and hands off to the lottery. It places the two role models
 * with their win and fail poses, spawns timed firework effects on the winner's row, and later
 * restores the models and camera. QinZiPanelLogic reads its public widget arrays directly. Role
 * types arrive 1-based and become 0-based indices into CharacterManager's characters; when both
 * sides use the same role, a copy from RoleModelCopy stands in for the latter. formerModel and
 * latterModel remember what was changed so that ModelAndCameraReset can undo it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QinZiResultPanelLogic : BaseWin
{

    static QinZiResultPanelLogic _pIns = null;

    public UILabel[] GameGoalContext;
    public UILabel[] ResultName;
    public UILabel FormerResultNumber;
    public UILabel LatterResultNumber;
    public GameObject[] FormerPicObj;
    public GameObject[] LatterPicObj;
    public GameObject[] FormerNamePic;
    public GameObject[] LatterNamePic;
    public UILabel FormerRoleName;
    public UILabel LatterRoleName;
    public Animation GameResultAnim;
    public Animation[] WinAnim;
    public GameObject[] TimeShort;
    public Animation[] ScoreAnim;
    public GameObject[] FailLine;
    public UISprite[] GoalIcon;

    public GameObject[] RoleModelCopy;
    /// <summary>
    /// The scale of each model before it was enlarged; restored in ModelAndCameraReset.
    /// </summary>
    private Vector3 formerModelOri = new Vector3(0, 0, 0);
    private Vector3 latterModelOri = new Vector3(0, 0, 0);

    GameObject _roleRoot;
    public bool InQinZiShowModel;
    /// <summary>
    /// -1 means no model for that side is on show. latterModel stays -1 when the copy is used
    /// instead.
    /// </summary>
    int formerModel = -1;
    int latterModel = -1;
    GameObject modelCopy = null;
    /// <summary>
    /// Matches the five keys 1 to 5 of EffectPositionMap.
    /// </summary>
    static int effectNumber = 5;
    float waitTime;
    static IDictionary<int, Vector3> EffectPositionMap;

    /// <summary>
    /// Offsets keyed 1 to 5 for the firework effects, added to this panel's local position.
    /// </summary>
    static QinZiResultPanelLogic()
    {
        IDictionary<int, Vector3> _dic = new Dictionary<int, Vector3>();
        _dic.Add(1, new Vector3(0, 248, 0));
        _dic.Add(2, new Vector3(-146, 189, 0));
        _dic.Add(3, new Vector3(79, 318, 0));
        _dic.Add(4, new Vector3(-140, 318, 0));
        _dic.Add(5, new Vector3(180, 150, 0));
        EffectPositionMap = _dic;
    }
    /// <summary>
    /// Asks UILogic to register the panel when no instance exists, then returns what Awake stored.
    /// </summary>
    public static QinZiResultPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZIRESULT_PANEL, "QinZiResultPanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }
    /// <summary>
    /// The panel registers itself and then starts hidden.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Cached on first use.
    /// </summary>
    GameObject roleRoot
    {
        get
        {
            if (null == _roleRoot)
            {
                _roleRoot = RoleModel.m_pIns.gameObject;
            }
            return _roleRoot;
        }
    }

    /// <summary>
    /// Each StartCoroutine runs its coroutine up to the first yield at once, so waitTime grows by
    /// 0.8 before each wait is built. Effects 1 to 5 therefore fire after 0.8, 1.6, 2.4, 3.2 and
    /// 4.0 seconds. Resetting waitTime after the fifth start makes the next call begin at 0.8
    /// again.
    /// </summary>
    public void ShowQinZiEffect(bool _isUp)
    {
        for (int i = 1; i <= effectNumber; i++)
        {
            StartCoroutine(createQinZiEffect(EffectPositionMap.GetValueByKey(i), _isUp));
            if (i == effectNumber)
                waitTime = 0;
        }
    }

    IEnumerator createQinZiEffect(Vector3 _pos, bool _isUp)
    {
        waitTime += 0.8f;
        yield return new WaitForSeconds(waitTime);
        GameObject eff = null;
        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
        eff.transform.parent = transform;
        // When the former side did not win, each effect is shifted 335 units down from its listed
        // offset.
        if (_isUp)
        {
            eff.transform.localPosition = transform.localPosition + _pos;
        }
        else
        {
            eff.transform.localPosition = transform.localPosition + _pos + new Vector3(0, -335, 0);
        }

        SoundController.m_pIns.PlaySoundByName("FireWork");
        // Each effect is destroyed 1.5 seconds after it appears.
        Destroy(eff, 1.5f);
    }

    IEnumerator EffectWait()
    {
        yield return new WaitForSeconds(0.8f);
    }

    /// <summary>
    /// Both indices are 0-based. Each model's original scale is saved before it is enlarged to 2;
    /// the former sits at height 2.5 and the latter at -0.96.
    /// </summary>
    public void QinZiShowModel(int _formerRoleType, int _latterRoleType)
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        InQinZiShowModel = true;

        //前人
        this[_formerRoleType].SetActive(true);
        formerModelOri = this[_formerRoleType].transform.localScale;
        formerModel = _formerRoleType;
        this[_formerRoleType].transform.localScale = new Vector3(2, 2, 2);
        this[_formerRoleType].transform.localPosition = new Vector3(1.3f, 2.5f, 0);

        //后人
        if (_formerRoleType == _latterRoleType)
        {
            // One character object cannot stand in both places, so equal roles instantiate a copy
            // under the role root. latterModel is then left at -1, and the copy is tracked only in
            // modelCopy.
            modelCopy = (GameObject)Instantiate(RoleModelCopy[_latterRoleType], Vector3.zero, RoleModelCopy[_latterRoleType].transform.localRotation);
            modelCopy.transform.parent = roleRoot.transform;
            modelCopy.transform.localScale = new Vector3(2, 2, 2);
            modelCopy.transform.localPosition = new Vector3(1.3f, -0.96f, 0);
        }
        else
        {
            this[_latterRoleType].SetActive(true);
            latterModelOri = this[_latterRoleType].transform.localScale;
            latterModel = _latterRoleType;
            this[_latterRoleType].transform.localScale = new Vector3(2, 2, 2);
            this[_latterRoleType].transform.localPosition = new Vector3(1.3f, -0.96f, 0);
        }

        Invoke("winSound", 0.8f);
    }

    void winSound()
    {
        SoundController.m_pIns.PlaySoundByName("Effext_Win");
    }

    /// <summary>
    /// Plays the win pose for the winner; _isLatterFail true means the former side won. With equal
    /// roles, the winner is the real character when it is the former and the copy when it is the
    /// latter. SetQinZi receives the role type back in 1-based form.
    /// </summary>
    public void PlaySound(bool _isLatterFail, int _role, bool _same)
    {
        if (_same)
        {
            if (_isLatterFail)
            {
                CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1);
            }
            else
            {
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role + 1);
            }
        }
        else
        {
            CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1);
        }
    }
    /// <summary>
    /// Mirror of PlaySound for the loser: only a losing latter with equal roles uses the copy.
    /// </summary>
    public void FailPlayAnim(bool _isLatterFail, int _failRole, bool _same)
    {
        if (!_isLatterFail)
        {
            CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole + 1);
        }
        else if (_same)
        {
            modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1);
        }
        else
        {
            CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole + 1);
        }
    }
    /// <summary>
    /// The side selected by _childInfo.IsChild goes first. The effect flag is flipped when the
    /// parent is first, so the effects follow the winner. For example, with childWin true and
    /// IsChild true, PlaySound gets _isLatterFail true for the child, and FailPlayAnim animates the
    /// parent as the latter.
    /// </summary>
    public void ShowResult(bool _childWin, QinZiLogic.QinZiInfo _childInfo, QinZiLogic.QinZiInfo _parentInfo)
    {
        if (_childInfo.IsChild)//子在前面
        {
            QinZiShowModel(_childInfo.RoleType - 1, _parentInfo.RoleType - 1);
            ShowQinZiEffect(_childWin);
        }
        else
        {
            QinZiShowModel(_parentInfo.RoleType - 1, _childInfo.RoleType - 1);
            ShowQinZiEffect(!_childWin);
        }

        // The same-role check reads QinZiLogic's stored infos, not the arguments.
        bool sameRole = QinZiLogic.m_pIns.ChildInfo.RoleType == QinZiLogic.m_pIns.ParentInfo.RoleType;
        if (_childWin)
        {
            PlaySound(_childInfo.IsChild, _childInfo.RoleType - 1, sameRole);
            FailPlayAnim(_childInfo.IsChild, _parentInfo.RoleType - 1, sameRole);
        }
        else
        {
            PlaySound(!_childInfo.IsChild, _parentInfo.RoleType - 1, sameRole);
            FailPlayAnim(!_childInfo.IsChild, _childInfo.RoleType - 1, sameRole);
        }
    }

    public GameObject QZSlot
    {
        get
        {
            return UILogic.m_pIns.GetQZLotteryPanel();
        }
    }

    /// <summary>
    /// Models and camera are reset before the slot panel appears, and the scroll is told whether
    /// the child won.
    /// </summary>
    public void Invoke_StartQinZiLottory()
    {
        ResetPoss();

        QZSlot.SetActive(true);
        QZSlotManager.m_pIns.StartScroll(QinZiLogic.m_pIns.ChildWin);
    }

    /// <summary>
    /// The index is the 0-based role index into CharacterManager's characters.
    /// </summary>
    public GameObject this[int _index]
    {
        get
        {
            return CharacterManager.m_pIns[_index];
        }
    }

    /// <summary>
    /// Ends the former's pose and, when a separate latter model was used, the latter's, then
    /// restores models and camera.
    /// </summary>
    public void ResetPoss()
    {
        CharacterManager.m_pIns.GetPosAnim(formerModel).ResetQinZi();
        if (latterModel != -1)
            CharacterManager.m_pIns.GetPosAnim(latterModel).ResetQinZi();
        ModelAndCameraReset();
    }

    /// <summary>
    /// Hides every character and destroys the copy, then puts back the saved scales and marks both
    /// sides as empty.
    /// </summary>
    public void ModelAndCameraReset()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        for (int i = 0; i < CharacterManager.m_pIns.GetHeroCount(); i++)
        {
            this[i].SetActive(false);
            Destroy(modelCopy);
        }

        if (formerModel != -1)
        {
            this[formerModel].transform.localScale = formerModelOri;
        }
        if (latterModel != -1)
        {
            this[latterModel].transform.localScale = latterModelOri;
        }
        formerModel = -1;
        latterModel = -1;
    }
}
