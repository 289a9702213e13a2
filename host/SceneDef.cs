// A scene the host can build: what the scene file holds in Unity. Each scene is a class of its own
// under Scenes/, found by reflection, registered with the SceneManager under its name and under the
// name the code loads it by.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

public abstract class SceneDef
{
    /// <summary>The name the host is started with.</summary>
    public abstract string Name { get; }

    /// <summary>The name the game's code loads the scene by (SceneManager.LoadScene), if any.</summary>
    public virtual string UnityName { get { return Name; } }

    /// <summary>Builds the scene's objects with their components and serialized fields.</summary>
    public abstract void Create(HostOptions options, HostSession session);

    /// <summary>Registers what the scene's code loads from Resources, before any scene is built.</summary>
    public virtual void RegisterResources(HostSession session) { }

    public static List<SceneDef> All()
    {
        return typeof(SceneDef).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(SceneDef)) && !t.IsAbstract)
            .Select(t => (SceneDef)Activator.CreateInstance(t))
            .ToList();
    }

    public static IEnumerable<string> Names() { return All().Select(s => s.Name); }

    /// <summary>Registers every scene's loader; returns the one with this name.</summary>
    public static SceneDef RegisterAll(string name, HostOptions options, HostSession session)
    {
        SceneDef chosen = null;
        foreach (SceneDef def in All())
        {
            SceneDef d = def;
            SceneManager.RegisterLoader(d.Name, () => d.Create(options, session));
            if (d.UnityName != d.Name) SceneManager.RegisterLoader(d.UnityName, () => d.Create(options, session));
            d.RegisterResources(session);
            if (d.Name == name || d.UnityName == name) chosen = d;
        }
        if (chosen == null) throw new ArgumentException("no scene '" + name + "'; scenes: " + string.Join(", ", Names()));
        return chosen;
    }
}
