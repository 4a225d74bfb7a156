/*
 * Plays a repeating sweep over the SweepLight objects: after WaitTime seconds with all of them
 * hidden, it shows one object at a time, each for ChangePicTime seconds, then hides all and waits
 * again. Update drives both phases from isStart and two timers.
 */
using UnityEngine;
public class CharPanelSweepLight : MonoBehaviour
{
    public GameObject[] SweepLight;
    public float ChangePicTime = 0.1f;
    public float WaitTime = 1f;
    private bool isStart;
    private float m_Timer;
    private float m_HoldOnTimer;
    private int picNumber;

    // Use this for initialization
    private void Start()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (isStart)
        {
            m_Timer += Time.deltaTime;
            if (m_Timer >= ChangePicTime)
            {
                m_Timer = 0;
                allSetFalse();
                // With 3 objects and the default times, the ticks at 0.1, 0.2 and 0.3 s show
                // objects 0, 1 and 2; the fourth tick finds picNumber 3, leaves everything hidden
                // and returns to waiting.
                if (picNumber >= SweepLight.Length)
                {
                    isStart = false;
                    picNumber = 0;
                }
                else
                {
                    SweepLight[picNumber].SetActive(true);
                    picNumber++;
                }
            }
        }
        // This also runs in the frame that ends a sweep, so the wait starts counting at once.
        if (!isStart)
        {
            m_HoldOnTimer += Time.deltaTime;
            if (m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0;
                isStart = true;
            }
        }
    }

    private void allSetFalse()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }
}
