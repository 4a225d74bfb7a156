using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The textures a hero model is switched to (the "child" look when struck by lightning, the
/// see-through look when it hides another runner), and the renderers they are put on: the body
/// and the parts of the suit being worn.
/// </summary>
public class RoleTexture : MonoBehaviour
{
    public Texture Texture2Change;
    public Texture TextureWhenBeCovered;

    private List<Renderer> modelRendererLst;

    public IList<Renderer> GetModelRendererLst()
    {
        if (modelRendererLst == null)
        {
            SwitchCloth(GetComponent<HeroSuitManager>());
        }
        return modelRendererLst;
    }

    /// <summary>
    /// Collects the renderers again after a suit change: the body's, then one for each suit part
    /// that is shown. The order stays the same while the suit does, as the texture backups need.
    /// </summary>
    public void SwitchCloth(HeroSuitManager _suitManager)
    {
        modelRendererLst = new List<Renderer>();
        modelRendererLst.Add(_suitManager.HeroBody.renderer);
        for (int i = 0; i < _suitManager.HeroSuitRoot.Count; i++)
        {
            Transform _root = _suitManager.HeroSuitRoot[i].transform;
            if (_root.childCount > 0 && _root.GetChild(0).gameObject.activeSelf)
            {
                modelRendererLst.Add(_root.GetChild(0).gameObject.GetComponentInChildren<Renderer>());
            }
        }
    }
}
