// Part of the stand-in for the NGUI library: an atlas, the sprite frames and their material.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField]
    private List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField]
    private Material mMaterial;

    public List<UISpriteData> spriteList
    {
        get { return mSprites; }
    }

    public Material spriteMaterial
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }
}
