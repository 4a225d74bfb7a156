using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lightning on the running hero: its model briefly takes the "child" texture
/// (RoleTexture.Texture2Change) and gets its own textures back 0.8 s later. The player's side of
/// NPCSwitchRoleTextureLogic.
/// </summary>
public class SwitchRoleTextureLogic
{
    public static SwitchRoleTextureLogic m_pIns { get { return Singleton<SwitchRoleTextureLogic>.Instance; } }

    private static readonly float RESTORE_DELAY = 0.8f;

    /// <summary> Saves and puts back the textures; it has no NPC, so only BackUp and Restore are used. </summary>
    private readonly NPCSwitchRoleTextureLogic backUp = new NPCSwitchRoleTextureLogic(null);
    /// <summary> 备份时的渲染器 </summary>
    private IList<Renderer> rendererLst;

    /// <summary>
    /// A switch while one is still showing is ignored, so the saved textures are never the child
    /// ones.
    /// </summary>
    public void SwitchTexture()
    {
        if (backUp.TextureBackLst.Count > 0)
        {
            return;
        }

        RoleTexture _tex = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<RoleTexture>();
        rendererLst = _tex.GetModelRendererLst();
        backUp.BackUp(rendererLst, _tex.Texture2Change);

        RoleControl.m_pIns.StartCoroutine(restoreTexture(RESTORE_DELAY));
    }

    private IEnumerator restoreTexture(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        Reset();
    }

    /// <summary>
    /// Puts the saved textures back at once; nothing happens when none are saved.
    /// </summary>
    public void Reset()
    {
        backUp.Restore(rendererLst);
    }
}
