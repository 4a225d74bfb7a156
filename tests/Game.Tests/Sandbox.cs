using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test body in an AssemblyLoadContext of its own, with fresh copies of the engine stand-in,
/// the game and the player, so every test starts from a new process state (statics included).
/// </summary>
static class Sandbox
{
    static readonly string[] Fresh = { "Assembly-CSharp", "UnityEngine", "UnityPlayer", "GameServer", "LitJson", "Game.Tests" };

    /// <summary>
    /// Runs the static method body of type (with the given arguments: strings, numbers) in a fresh
    /// context. A test starts with the server stand-in down and leaves http_proxy as it found it;
    /// a restart inside it (a run from a sandbox) keeps the test's.
    /// </summary>
    public static void Run(Type type, string body, params object[] args)
    {
        bool test = AssemblyLoadContext.GetLoadContext(typeof(Sandbox).Assembly) == AssemblyLoadContext.Default;
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        if (test)
            Play.ServerDown();
        Context context = new Context();
        try
        {
            Assembly tests = context.LoadFromAssemblyPath(typeof(Sandbox).Assembly.Location);
            tests.GetType(type.FullName).GetMethod(body, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(null, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            context.Unload();
            if (test)
                Environment.SetEnvironmentVariable("http_proxy", proxy);
        }
    }

    class Context : AssemblyLoadContext
    {
        public Context() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Fresh, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
