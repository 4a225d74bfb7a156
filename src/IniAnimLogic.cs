/*
 * Plays the intro tiger and tomatoes clips with their sounds. It then uses Invoke, timed to each
 * clip's length, to switch each one to its follow-up clip.
 */
using UnityEngine;

public class IniAnimLogic : MonoBehaviour {

    public Animation TigerAnim;

    public Animation TomatoesAnim;


    public void Invoke_Tiger()
    {
        TigerAnim.Play("InitTigerAnim");
        SoundController.m_pIns.PlaySoundByName("Tiger");
        // The delay equals the clip length, so the follow-up starts when the intro ends. The
        // string must match the method name tigerPlayIdle exactly.
        Invoke("tigerPlayIdle", TigerAnim["InitTigerAnim"].length);
    }

    void tigerPlayIdle()
    {
        TigerAnim.Play("InitTigerAnim1");
    }

    public void Invoke_Tomatoes()
    {
        TomatoesAnim.Play("InitTomatoesAnim");
        SoundController.m_pIns.PlaySoundByName("Suger");
        Invoke("tomatoesPlayIdle", TomatoesAnim["InitTomatoesAnim"].length);
    }

    void tomatoesPlayIdle()
    {
        TomatoesAnim.Play("InitTomatoesAnim1");
    }
}
