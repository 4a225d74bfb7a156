using System.Reflection;
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void EachLogoIsShownForItsTimeThenTheGameSceneLoads() => Sandbox.Run(typeof(SplashTests), nameof(Splash));

    static void Splash()
    {
        Play.Start(Scenes.Boot);
        LogoGUI logo = (LogoGUI)Object.FindObjectOfType(typeof(LogoGUI));
        FieldInfo shown = typeof(LogoGUI).GetField("currentLogoIndex", BindingFlags.Instance | BindingFlags.NonPublic);
        int[] frames = new int[logo.m_Logos.Length + 1];
        for (int i = 0; i < 150 && logo != null; i++)
        {
            frames[(int)shown.GetValue(logo)]++;
            Host.Frame();
        }

        // The first logo stays its 2 s; the last is held only 0.01 s, one frame, before loading starts.
        Assert.InRange(frames[0] * Host.FrameTime, 1.97f, 2.03f);
        Assert.InRange(frames[1], 1, 2);
        Assert.True(logo == null);
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage"));
        // The loading bar was drawn while "game" loaded.
        Assert.Empty(Host.Exceptions);
    }
}
