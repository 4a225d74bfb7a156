// Part of the start (stubs/UnityPlayer): the scenes that a Unity project would hold as scene files,
// built in code. Each root carries the game's components; the engine stand-in fills the remaining
// object fields with blank children (missing art is a blank placeholder).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public const string Boot = "logo";
    public const string Game = "game";

    public static void Register()
    {
        Host.RegisterScene(Boot, BuildBoot);
        Host.RegisterScene(Game, BuildGame);
        Prefabs.Register();
    }

    /// <summary>The boot scene: the splash screen and its loading bar.</summary>
    static void BuildBoot()
    {
        LogoGUI logo = new GameObject("LogoGUI").AddComponent<LogoGUI>();
        logo.m_ShowLoadingBar = true;
        logo.m_Logos = Blanks("Logo", 2);
        logo.BlackTexure = Blank("Black");
        logo.WhiteTexure = Blank("White");
        logo.BackGround0Tex = Blank("BackGround0");
        logo.BackGround1Tex = Blank("BackGround1");
        logo.SliderTex = Blank("Slider");
        logo.BigHeadTexArr = Blanks("BigHead", 4);
        logo.ChickenTexArr = Blanks("Chicken", 2);
        Set(logo, "tipLst", new List<Texture>(Blanks("Tip", 1)));
    }

    /// <summary>A root object of the scene carrying the given components.</summary>
    public static GameObject Root(string name, params System.Type[] components)
    {
        return new GameObject(name, components);
    }

    /// <summary>A child object carrying the given components.</summary>
    public static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.parent = parent.transform;
        return child;
    }

    static Texture Blank(string name)
    {
        return new Texture2D(64, 64) { name = name };
    }

    static Texture[] Blanks(string name, int count)
    {
        Texture[] textures = new Texture[count];
        for (int i = 0; i < count; i++)
            textures[i] = Blank(name + i);
        return textures;
    }

    /// <summary>Sets a field the inspector would set, private ([SerializeField]) ones included.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(target, value);
    }
}
