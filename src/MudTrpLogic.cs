using UnityEngine;

/// <summary>
/// The mud splashed on the screen (Tip/MudTrpLogic, hung under the main panel the first time the
/// runner hits mud). While it is being wiped off the runner takes no commands
/// (RoleControl.DispatchCommand); after the patch's EraseTime it is gone.
/// </summary>
public class MudTrpLogic : MonoBehaviour
{
    public static MudTrpLogic m_pIns = null;

    /// <summary>
    /// The splash picture, shown while erasing.
    /// </summary>
    public GameObject MudObj;

    public bool StartEraseMud { get; private set; }

    private float eraseTime;
    private float eraseTimer;

    void Awake()
    {
        m_pIns = this;
        MudObj.SetActive(false);
    }

    public void StartErase(MudTrp _mudTrp)
    {
        eraseTime = _mudTrp.EraseTime;
        eraseTimer = 0f;
        StartEraseMud = true;
        MudObj.SetActive(true);
    }

    void Update()
    {
        if (!StartEraseMud || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        eraseTimer += Time.deltaTime;
        if (eraseTimer >= eraseTime)
        {
            GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MUDFINISH);
            effect.transform.parent = transform;
            effect.transform.localPosition = Vector3.zero;
            Destroy(effect, 1f);
            ResetMud();
        }
    }

    /// <summary>
    /// Wipes the mud off at once.
    /// </summary>
    public void ResetMud()
    {
        StartEraseMud = false;
        MudObj.SetActive(false);
    }
}
