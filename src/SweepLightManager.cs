/*
 * Plays a repeating sweep-light effect. While running, it shows each SweepLight object alone for
 * ChangePicTime seconds, then hides all of them. It then waits WaitTime seconds before starting
 * the sequence again.
 */
using UnityEngine;

public class SweepLightManager : MonoBehaviour 
{
    public GameObject[] SweepLight;

    private bool isStart;

    public float ChangePicTime = 0.1f;
    public float WaitTime = 1.0f;
    private float m_Timer;
    private float m_HoldOnTimer;
    private int picNumber;

    void Start()
    {
        for (int i = 0; i < SweepLight.Length; i++)
        {
            SweepLight[i].SetActive(false);
        }
    }

    void Update()
    {
        if (isStart)
        {
            m_Timer += Time.deltaTime;
            // The frame after the last object is shown hides everything and ends the sequence.
            // With 3 objects and 0.1 s per step, one sweep takes about 0.4 s.
            if (m_Timer >= ChangePicTime)
            {
                m_Timer = 0.0f;
                allSetFalse();
                // Past the last object, the sequence stops and the index rewinds to 0 for the next
                // run.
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
        // Not an else: when the sequence ends this frame, the wait timer starts counting in the
        // same frame.
        if (!isStart)
        {
            m_HoldOnTimer += Time.deltaTime;
            if (m_HoldOnTimer >= WaitTime)
            {
                m_HoldOnTimer = 0.0f;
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
