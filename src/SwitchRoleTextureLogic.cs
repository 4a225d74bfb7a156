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
    private SwitchRoleTextureLogic()
    {
    }

    #region 单列模式
    private static SwitchRoleTextureLogic _pIns = null;
    public static SwitchRoleTextureLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new SwitchRoleTextureLogic();
            }
            return _pIns;
        }
    }
    #endregion

    private static readonly float RESTORE_DELAY = 0.8f;

    /// <summary> 备份的贴图（按渲染器、材质的顺序） </summary>
    private List<Texture> textureBackLst = new List<Texture>();
    /// <summary> 备份时的渲染器 </summary>
    private IList<Renderer> rendererLst;

    /// <summary>
    /// A switch while one is still showing is ignored, so the saved textures are never the child
    /// ones.
    /// </summary>
    public void SwitchTexture()
    {
        if (textureBackLst.Count > 0)
        {
            return;
        }

        RoleTexture _tex = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<RoleTexture>();
        rendererLst = _tex.GetModelRendererLst();
        for (int i = 0; i < rendererLst.Count; i++)
        {
            if (null == rendererLst[i])
            {
                continue;
            }
            for (int t = 0; t < rendererLst[i].materials.Length; t++)
            {
                textureBackLst.Add(rendererLst[i].materials[t].mainTexture);
                rendererLst[i].materials[t].mainTexture = _tex.Texture2Change;
            }
        }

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
        if (textureBackLst.Count <= 0)
        {
            return;
        }

        int _index = 0;
        for (int i = 0; i < rendererLst.Count; i++)
        {
            if (null == rendererLst[i])
            {
                continue;
            }
            for (int t = 0; t < rendererLst[i].materials.Length; t++)
            {
                rendererLst[i].materials[t].mainTexture = textureBackLst[_index++];
            }
        }
        textureBackLst.Clear();
    }
}
