using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Face of a hero shown on the menus: blinks and random mouth shapes, by swapping the face
/// textures.
/// </summary>
public class ExpressionLogic : MonoBehaviour
{
    public Renderer EyeRenderer;
    public Texture EyeOpenTex;
    public Texture EyeCloseTex;

    public Renderer MouthRenderer;
    public List<Texture> MouthTexLst;

    /// <summary> 闭眼持续时间 </summary>
    private static readonly float NICTATION_TIME = 0.15f;

    /// <summary>
    /// Closes the eyes and opens them again after NICTATION_TIME.
    /// </summary>
    public void Nictation()
    {
        EyeRenderer.material.mainTexture = EyeCloseTex;
        Invoke("openEye", NICTATION_TIME);
    }

    private void openEye()
    {
        EyeRenderer.material.mainTexture = EyeOpenTex;
    }

    /// <summary>
    /// Puts on one of the mouth textures at random; a face without mouth textures keeps its own.
    /// </summary>
    public void RandomChangeMouth()
    {
        if (MouthTexLst.Count == 0)
        {
            return;
        }
        MouthRenderer.material.mainTexture = MouthTexLst[Random.Range(0, MouthTexLst.Count)];
    }
}
