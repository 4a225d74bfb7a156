/*
 * Displays one texture on a UISprite by giving this GameObject its own single-sprite atlas instead
 * of a shared sprite cache.
 */
using UnityEngine;

//需求：图片不受SpriteCache的管理,例如需要计算图片的缓存大小
public class ImageLoader : MonoBehaviour
{
    /// <summary>
    /// Created on the first call with a non-null texture and reused afterwards, so every later call
    /// shares one material.
    /// </summary>
    UIAtlas uiAtlas;
    public void Init(ref UISprite _sprite, Texture2D _tex, int _maxSize)
    {
        init(ref _sprite, _tex, _maxSize);
    }

    public void Init(ref UISprite _sprite, Texture _tex, int _maxSize)
    {
        init(ref _sprite, _tex, _maxSize);
    }

    void init(ref UISprite _sprite, Texture _tex, int _maxSize)
    {
        if (_tex == null)
        {
            return;
        }

        if (uiAtlas == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            Material mat = new Material(shader);

            uiAtlas = gameObject.AddComponent<UIAtlas>();

            uiAtlas.spriteMaterial = mat;
        }

        // Texture is set as the material's main texture.
        uiAtlas.spriteMaterial.mainTexture = _tex;

        UISpriteData spriteData = new UISpriteData();
        spriteData.name = _tex.name;
        spriteData.SetRect(0, 0, _tex.width, _tex.height);
        // Clearing first leaves exactly one sprite, covering the whole texture and named after it,
        // which is the name passed to SetSpriteDynamicMax.
        uiAtlas.spriteList.Clear();
        uiAtlas.spriteList.Add(spriteData);

        _sprite.SetSpriteDynamicMax(uiAtlas, _tex.name, _maxSize);
    }
}
