/*
 * Runs the 3-2-1-GO countdown that resumes a paused game. CountDownStart shows the mask and the
 * number 3, then a coroutine swaps the sprite every 0.75 seconds and replays its scale tween.
 * CountDownEnd resets the display, hides the mask, unpauses the game and resumes the role's
 * animation.
 */
using UnityEngine;
using System.Collections;

public class CountDownLogic : MonoBehaviour {

    public static CountDownLogic m_pIns = null;
    public GameObject Mask;
    public UISprite Sprite; 

    //要执行的动画
    private TweenScale tween;

    //当前倒数的时间
    private int currentNum = 3;

	void Awake () {
        m_pIns = this;
	}

	void Start ()
	{
        //实现思路很情单，第一次动画，3->2,第二次动画，2->1,第三次动画,1->go;最后进入游戏
	    tween = Sprite.GetComponent<TweenScale>();
	    Init();
	}

    public void Init()
    {
        currentNum = 3;
        Sprite.spriteName = "3";
        Sprite.MakePixelPerfect();
        Sprite.gameObject.SetActive(false);
    }

    //描边数字并且开始倒计时
    public void CountDownStart()
    {
        Mask.SetActive(true);
        Sprite.gameObject.SetActive(true);
        StartCoroutine(delayShowNumber());
    }

    public void CountDownEnd()
    {
        Init();
        Mask.SetActive(false);
        GameUIController.m_pIns.PauseGame(false);
        RoleControl.m_pIns.ContinueAnim();
    }

    //执行倒计时
    void countDown()
    {
        currentNum = currentNum - 1;

        //最后一次动画
        if(currentNum == 0)
        {
            Sprite.spriteName = "GO";
        }
        else
        {
            Sprite.spriteName = currentNum.ToString();
        }
        
        Sprite.MakePixelPerfect();
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    //延迟显示数字
    IEnumerator delayShowNumber()
    {
        //初始放大动画
        tween.ResetToBeginning();
        tween.PlayForward();

        //从3开始->2,2->goto1,1->goto0,0->goto(-1)
        for (int j = 0; j < 4; j++)
        {
            // Four waits of 0.75 s make the run last 3 s: 3 shows first, then 2, 1 and GO. The
            // fourth step runs just before CountDownEnd, whose Init restores "3" and hides the
            // sprite in the same frame.
            yield return new WaitForSeconds(0.75f);
            countDown();
        }

        CountDownEnd();
    }
}
