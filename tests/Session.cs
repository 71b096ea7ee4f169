using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the player with typed commands, as a user would, on a frames folder IN/run1 of its own
/// with frames 1 to N, and OUT for the exports.
/// </summary>
public sealed class Session
{
    public readonly string Root = Directory.CreateTempSubdirectory("marking").FullName;
    private readonly StringWriter output = new StringWriter();
    private readonly Player player;

    // The scripts' static fields before any script has run.
    private static readonly Dictionary<FieldInfo, object> statics = typeof(brain).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

    public Session(int frames = 5)
    {
        Directory.CreateDirectory(Path.Combine(In, "run1"));
        Directory.CreateDirectory(Out);
        for (int i = 1; i <= frames; i++)
        {
            File.WriteAllBytes(Path.Combine(In, "run1", "run1_frame" + i + "_RGB_Master_A_L1.png"), new byte[0]);
        }
        Application.dataPath = Root;
        // A new run of the program: the scripts' static fields start as they were.
        foreach (var field in statics)
        {
            field.Key.SetValue(null, field.Value is IList ? Activator.CreateInstance(field.Key.FieldType) : field.Value);
        }
        player = new Player(output);
    }

    public string In => Path.Combine(Root, "in");

    public string Out => Path.Combine(Root, "out");

    /// <summary>What the commands printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (string command in commands)
        {
            player.Do(command);
        }
        return output.ToString().Substring(from);
    }

    /// <summary>The last scene that the commands loaded, or -1.</summary>
    public int Scene(params string[] commands)
    {
        string load = Do(commands).Split('\n').LastOrDefault(l => l.StartsWith("scene "));
        return load == null ? -1 : int.Parse(load.Substring(6));
    }

    /// <summary>The shown object's line from `show`, with its children's; null when not shown.</summary>
    public string Shown(string name)
    {
        string[] lines = Do("show").Split('\n');
        int at = Array.FindIndex(lines, l => l.TrimStart().StartsWith(name + " at "));
        if (at < 0)
        {
            return null;
        }
        int indent = lines[at].Length - lines[at].TrimStart().Length;
        return string.Join("\n", lines.Skip(at).TakeWhile((l, i) => i == 0 || l.Length - l.TrimStart().Length > indent)).Trim();
    }

    public void Setup()
    {
        Do("click Mark", "type Input " + In, "type Output " + Out, "type Name run1", "click Apply");
    }

    /// <summary>V1 centred at 200,400 (200x200), then L1 on it at 160,460 (20x20).</summary>
    public void MarkVehicleAndLight()
    {
        Do("click Vehicle", "drag 100 300 300 500", "key R", "key G", "drag 150 450 170 470");
    }

    public void Check(string export)
    {
        Do("click Check", "type Input " + In, "type Output " + Out, "type Name run1", "type Name1 " + export, "click Apply");
    }

    public string[] Export(int k)
    {
        return File.ReadAllLines(Path.Combine(Out, "run1(" + k + ").txt"));
    }
}
