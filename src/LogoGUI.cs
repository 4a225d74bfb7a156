/*
 * Plays a splash sequence with IMGUI, showing each logo in m_Logos full screen for m_ADShowTime
 * seconds before loading the "game" scene asynchronously. During the load, if m_ShowLoadingBar is
 * set, it draws a progress bar with two looping frame animations riding the fill edge, plus a
 * randomly chosen tip image. Update advances the timers and frame indices, and OnGUI only draws
 * from that state. All sizes use one factor cached by FitRate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoGUI : MonoBehaviour
{
    public Texture[] m_Logos;

    private int currentLogoIndex = 0;
    private Texture currentTexture;
    public Texture BlackTexure;
    public Texture WhiteTexure;
    public float m_ADShowTime = 2f;
    private float currentTime = 0f;
    public bool m_ShowLoadingBar = false;

    private float moveWidth = 0;
    [SerializeField]
    float scaleRate = 1.5f;

    public float Height = 130;

    [SerializeField]
    List<Texture> tipLst;
    private Texture curTexture;

    public Texture BackGround0Tex;  //长
    public Texture BackGround1Tex;  //短
    public Texture SliderTex;

    private bool isFit = false;
    private float fitRate = 1;
    //大头动画
    public Texture[] BigHeadTexArr;
    private int bigTexIndex;
    public float BigAnimTime = 0.1f;
    private float bigTimer = 0f;
    //小鸡动画
    public Texture[] ChickenTexArr;
    private int chickenTexIndex;
    public float ChickenAnimTime = 0.1f;
    private float chickenTimer = 0f;

    /// <summary>
    /// tipLst must not be empty. The scale is capped so the tip's drawn width (texture width × fit
    /// × scaleRate) never exceeds the screen. For example, a 1080-wide screen, a 900-wide tip and
    /// fit 1 give a cap of 1.2, which replaces the default 1.5.
    /// </summary>
    void Start()
    {
        if (m_Logos.Length > 0)
        {
            currentTexture = m_Logos[0];
        }
        curTexture = tipLst[Random.Range(0, tipLst.Count)];

        float scaleRate = Screen.width * 1f / curTexture.width / getWidthFit();
        if (this.scaleRate > scaleRate)
        {
            this.scaleRate = scaleRate;
        }
    }

    void Update()
    {
        drawBigHeadAnim();
        drawChickenAnim();
        if (currentLogoIndex >= m_Logos.Length)
            return;

        // The last logo's time is cut to 0.01 s, so the scene load starts almost as soon as that
        // logo appears.
        if ((currentLogoIndex + 1) == m_Logos.Length)
            m_ADShowTime = 0.01f;

        currentTime += Time.deltaTime;
        if (currentTime >= m_ADShowTime)
        {
            currentTime = 0;
            ++currentLogoIndex;

            // Stepping past the last logo starts the load. After that, the early return keeps it
            // from starting again, and currentTexture stays on the last logo behind the bar.
            if (currentLogoIndex >= m_Logos.Length)
            {
                StartCoroutine(loadGameScene());
            }
            else
            {
                currentTexture = m_Logos[currentLogoIndex];
            }

        }
    }

    void OnGUI()
    {

        GUI.DrawTexture(new Rect(0,
                                    0,
                                    Screen.width,
                                    Screen.height),
                                    currentTexture,
                                    ScaleMode.ScaleAndCrop,
                                    false);
        if (m_ShowLoadingBar)
            refreshProgressUI();
    }

    public AsyncOperation AsynInfo { get; private set; }

    /// <summary>
    /// AsynInfo is set as soon as the load begins, and that is what lets refreshProgressUI start
    /// drawing.
    /// </summary>
    IEnumerator loadGameScene()
    {
        AsynInfo = Application.LoadLevelAsync("game");
        yield return AsynInfo;
    }

    private void refreshProgressUI()
    {
        // Nothing is drawn before the load has begun.
        if (AsynInfo == null)
            return;
        if (m_ShowLoadingBar)
        {
            float backGroundWidth = BackGround1Tex.width * getWidthFit();
            float SliderTexWidth = SliderTex.width * getWidthFit();
            // Positions are measured up from the screen bottom. The head frame sits at the bar's
            // left edge plus progress × slider width, so progress 0.5 with a 400-wide slider puts
            // it 200 px in. The chicken sits 40 × fit to its left and one pixel higher per frame
            // index.
            float bigHeadHeight = Height * scaleRate + BigHeadTexArr[bigTexIndex].height * getHeightFit();
            //大头动画
            if (bigTexIndex == 1)
            {
                GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth,
                                    Screen.height - (bigHeadHeight),
                                    BigHeadTexArr[bigTexIndex].width * getWidthFit(),
                                    BigHeadTexArr[bigTexIndex].height * getHeightFit()),
                                    BigHeadTexArr[bigTexIndex]);
            }
            else if (bigTexIndex == 2)
            {
                GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth,
                                    Screen.height - (bigHeadHeight),
                                    BigHeadTexArr[bigTexIndex].width * getWidthFit(),
                                    BigHeadTexArr[bigTexIndex].height * getHeightFit()),
                                    BigHeadTexArr[bigTexIndex]);
            }
            else if (bigTexIndex == 3)
            {
                GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth,
                                    Screen.height - (bigHeadHeight),
                                    BigHeadTexArr[bigTexIndex].width * getWidthFit(),
                                    BigHeadTexArr[bigTexIndex].height * getHeightFit()),
                                    BigHeadTexArr[bigTexIndex]);
            }
            else
            {
                GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth,
                                    Screen.height - (bigHeadHeight),
                                    BigHeadTexArr[bigTexIndex].width * getWidthFit(),
                                    BigHeadTexArr[bigTexIndex].height * getHeightFit()),
                                    BigHeadTexArr[bigTexIndex]);
            }
            //小鸡动画
            GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth - 40 * getWidthFit(),
                                    Screen.height - (Height* scaleRate + ChickenTexArr[chickenTexIndex].height * getHeightFit() + chickenTexIndex),
                                    ChickenTexArr[chickenTexIndex].width * getWidthFit(),
                                    ChickenTexArr[chickenTexIndex].height * getHeightFit()),
                                    ChickenTexArr[chickenTexIndex]);

            // Draw order sets the layering. The slider is drawn at full width, and the short
            // background then covers the unloaded part from the progress point with width
            // backGroundWidth minus the filled length. The long frame goes on top. slideBgHeight
            // centres the strips inside the taller frame.
            float slideBgHeight = (BackGround0Tex.height - BackGround1Tex.height) * getHeightFit() / 2f;
            GUI.DrawTexture(new Rect((Screen.width - SliderTexWidth) / 2,
                                    Screen.height - (Height * scaleRate - slideBgHeight),
                                    SliderTexWidth, SliderTex.height * getHeightFit()),
                                    SliderTex);
            GUI.DrawTexture(new Rect((Screen.width - backGroundWidth) / 2 + AsynInfo.progress * SliderTexWidth,
                                    Screen.height - (Height * scaleRate - slideBgHeight),
                                    backGroundWidth - AsynInfo.progress * SliderTexWidth, BackGround1Tex.height * getHeightFit()),
                                    BackGround1Tex,
                                    ScaleMode.StretchToFill,
                                    false);
            GUI.DrawTexture(new Rect((Screen.width - BackGround0Tex.width * getWidthFit()) / 2,
                                    Screen.height - (Height * scaleRate),
                                    BackGround0Tex.width * getWidthFit(), BackGround0Tex.height * getHeightFit()),
                                    BackGround0Tex);
        }
        // Drawn last, centred, with its top 80 × scaleRate above the screen bottom.
        GUI.DrawTexture(new Rect((Screen.width - curTexture.width * getWidthFit() * scaleRate) / 2,
                                    Screen.height - 80 * scaleRate,
                                    curTexture.width * getWidthFit() * scaleRate, curTexture.height * getHeightFit() * scaleRate),
                                    curTexture);


    }

    //求伸缩比
    public float FitRate
    {
        // Computed once on first use and then cached, as the square root of the height ratio times
        // the width ratio against UIBackgroundFit's manual size. A screen twice the manual size in
        // both directions gives 2. Both the width fit and the height fit return this value, which
        // keeps the aspect ratio.
        get
        {
            if (!isFit)
            {
                isFit = true;
                fitRate = Mathf.Sqrt(Screen.height * 1f / UIBackgroundFit.ManualHeight * Screen.width / UIBackgroundFit.ManualWidth);
            }
            return fitRate;
        }
    }

    private float getHeightFit()
    {
        return FitRate;
    }

    private float getWidthFit()
    {
        return FitRate;
    }

    /// <summary>
    /// Moves one frame only after the timer exceeds BigAnimTime, wrapping to frame 0. The frame
    /// that advances adds no time, so each frame lasts a little longer than BigAnimTime. OnGUI
    /// indexes the array, so it must not be empty.
    /// </summary>
    void drawBigHeadAnim()
    {
        if (bigTimer > BigAnimTime)
        {
            bigTimer = 0;
            bigTexIndex++;
            if (bigTexIndex >= BigHeadTexArr.Length)
            {
                bigTexIndex = 0;
            }
        }
        else
        {
            bigTimer += Time.deltaTime;
        }
    }
    /// <summary>
    /// Steps the chicken frames the same way as the head animation.
    /// </summary>
    void drawChickenAnim()
    {
        if (chickenTimer > ChickenAnimTime)
        {
            chickenTimer = 0;
            chickenTexIndex++;
            if (chickenTexIndex >= ChickenTexArr.Length)
            {
                chickenTexIndex = 0;
            }
        }
        else
        {
            chickenTimer += Time.deltaTime;
        }
    }
}
