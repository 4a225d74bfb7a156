using UnityEngine;

/// <summary>
/// The PK race bar under the main panel (Tip/PKProgressbar): the player's and the rival's icons
/// move from the start to the finish line as they run, greyed while dead. It passes their
/// positions on to PKRunningLogic, which settles the race.
/// </summary>
public class PKProgressbar : MonoBehaviour
{
    public static PKProgressbar m_pIns = null;

    public UISprite RoleIcon;
    public UISprite NPCIcon;
    /// <summary> Local x of the start and the finish on the bar. </summary>
    public float BarStartX = -200f;
    public float BarEndX = 200f;

    [SerializeField]
    private NPCViewLogic npcView;

    public PKRoleInfo RoleInfo { get; private set; }

    private float startZ;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// False while the player is a titan: the rival's HP bar is hidden.
    /// </summary>
    public bool CouldShowPKHP
    {
        set { npcView.SetCouldShow(value); }
    }

    public void PKInit(PKNPCInfo _npcInfo, PKRoleInfo _roleInfo)
    {
        gameObject.SetActive(true);
        RoleInfo = _roleInfo;
        startZ = _roleInfo.CurPos.z;

        RoleIcon.spriteName = IconTool.GetRoleIconName(_roleInfo.RoleType);
        NPCIcon.spriteName = IconTool.GetRoleIconName((int)_npcInfo.NPCType);
        MainPanelLogic.m_pIns.PKSet();
        CouldShowPKHP = true;

        UpdateRoleState(_roleInfo.CurStatus);
        UpdateNPCState(_npcInfo.CurStatus);
        setIconPos(RoleIcon, startZ);
        setIconPos(NPCIcon, startZ);
    }

    public void NonePKInit()
    {
        gameObject.SetActive(false);
    }

    public void ResetProgress()
    {
        setIconPos(RoleIcon, startZ);
        setIconPos(NPCIcon, startZ);
        npcView.HideHP();
    }

    public float GetFinishLinePosZ()
    {
        return PKRunningLogic.m_pIns.EndPointDis;
    }

    public void UpdateRolePos(Vector3 _pos)
    {
        setIconPos(RoleIcon, _pos.z);
        PKRunningLogic.m_pIns.UpdateRacePos(true, _pos.z);
    }

    public void UpdateNPCPos(Vector3 _pos)
    {
        setIconPos(NPCIcon, _pos.z);
        PKRunningLogic.m_pIns.UpdateRacePos(false, _pos.z);
    }

    public void UpdateRoleState(PKStatus _status)
    {
        RoleInfo.CurStatus = _status;
        setIconState(RoleIcon, _status);
    }

    public void UpdateNPCState(PKStatus _status)
    {
        setIconState(NPCIcon, _status);
    }

    private void setIconPos(UISprite _icon, float _posZ)
    {
        float _rate = Mathf.Clamp01((_posZ - startZ) / (GetFinishLinePosZ() - startZ));
        Vector3 _local = _icon.transform.localPosition;
        _icon.transform.localPosition = new Vector3(BarStartX + (BarEndX - BarStartX) * _rate, _local.y, _local.z);
    }

    private void setIconState(UISprite _icon, PKStatus _status)
    {
        bool _dead = _status == PKStatus.Dead || _status == PKStatus.RealDead;
        _icon.color = _dead ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
    }
}
