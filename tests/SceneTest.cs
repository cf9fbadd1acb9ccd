using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in has one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new scene from the start's own builder and drives it with the start's commands.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Scene.build();
    }

    // Returns what the commands printed.
    protected static string run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Scene.run(new StringReader(string.Join("\n", commands)));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static bool shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.activeInHierarchy;
    }

    protected static string spriteOf(string name)
    {
        return GameObject.Find(name).GetComponent<UISprite>().spriteName;
    }

    protected static string textOf(string name)
    {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }
}
