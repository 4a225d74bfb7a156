/*
 * Drives a posing model. Awake registers the instance and starts the Idle clip, and init, reached
 * from Start and ResetModelPosition, shows the model at local (0.36, -2, 10) and clears its
 * counters and flag. RandomChangePoss cross-fades to one of three joke clips picked at random.
 * ShowBigHead and HideBigHead move the model up or down along local y at 2.5 units per second, and
 * toggle m_bigheadShow when it reaches the top or bottom.
 */
using UnityEngine;

public class RolePossAnimController : MonoBehaviour {

    public static RolePossAnimController m_pIns;

    private static readonly float POSS_CHANGE_TIME = 3f;
    private static readonly float SHOW_BIGHEAD_TIME = 2.0f;
    private static readonly float HIDE_BIGHEAD_TIME = 10.0f;
    private static readonly float EXPRESSION_CHANGE_TIME = 3.5f;
    private static readonly float SHOWSPEED = 2.5f;
    private static readonly float PosX = 0.36f;
    private static readonly float PosY = -2f;
    private static readonly float PosZ = 10f;

    public Animation m_Animation = null;
    private float m_TimeCounter = 0;
    private float m_ShowTimeCounter = 0;
    private bool m_bigheadShow = false;

    private float m_ExpressionTimeCounter = 0;

    private static readonly string animName_Default = "Idle";
    private static readonly string animName_1 = "Joke1";
    private static readonly string animName_2 = "Joke2";
    private static readonly string animName_3 = "Joke3";

    void Awake()
    {
        m_pIns = this;

        if (m_Animation != null)
        {
            m_Animation.Play(animName_Default);
        }
    }

	// Use this for initialization
	void Start () {
        init();
	}
	
    void init() {


        // Without an assigned Animation, init leaves position, activity and counters unchanged.
        if (m_Animation == null) {
            return;
        }

        m_Animation.gameObject.SetActive(true);
        m_Animation.transform.localPosition = new Vector3(PosX, PosY, PosZ);

        m_TimeCounter = 0;
        m_ShowTimeCounter = 0;
        m_ExpressionTimeCounter = 0;
        m_bigheadShow = false;
    }

    /// <summary>
    /// 重置模型位置
    /// </summary>
    public void ResetModelPosition() {
        init();
    }

    /// <summary>
    /// 隐藏模型
    /// </summary>
    public void HidModel() {
        m_Animation.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="_animation"></param>
    void RandomChangePoss(Animation _animation)
    {
        if (_animation == null)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so the pick runs from 0 to the clip
        // count minus two. With four clips (Idle plus three jokes) it is 0, 1 or 2, one for each
        // joke; with three clips it is only 0 or 1.
        int numAnim = _animation.GetClipCount() - 1;
        int randomNum = Random.Range(0, numAnim);
        switch (randomNum)
        {
            case 0: _animation.CrossFade(animName_1); break;
            case 1: _animation.CrossFade(animName_2); break;
            case 2: _animation.CrossFade(animName_3); break;
            default: break;
        }
    }

    void ShowBigHead() {
        // Each call moves the model by SHOWSPEED times the frame time and snaps x and z back to
        // PosX and PosZ. Starting from -2 it passes 0.03 after about 0.81 seconds (2.03 / 2.5).
        float height = m_Animation.transform.localPosition.y;
        height += SHOWSPEED * Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, height, PosZ);
        if (height >= 0.03f) {
            m_bigheadShow = true;
        }
    }

    void HideBigHead() {
        float height = m_Animation.transform.localPosition.y;
        height -= SHOWSPEED * Time.deltaTime;
        m_Animation.transform.localPosition = new Vector3(PosX, height, PosZ);
        // Reaching PosY also clears m_ShowTimeCounter along with the flag.
        if (height <= PosY) {
            m_bigheadShow = false;
            m_ShowTimeCounter = 0;
        }
    }
}
