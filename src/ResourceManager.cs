using UnityEngine;

/// <summary>
/// Prefab folders under Resources and the loaders that instantiate prefabs from them.
/// </summary>
public class ResourceManager
{
    public static string pathUiPref = "prefabs/ui/";
    public static string pathParticlePref = "prefabs/particle/";
    public static string pathGamePref = "prefabs/game/";
    public static string pathGameCorePref = "prefabs/gamecore/";

    public static GameObject CreateUiObj(string name)
    {
        return CreateGameObjFullPath(pathUiPref + name);
    }

    public static GameObject CreateGameObj(string name)
    {
        return CreateGameObjFullPath(pathGamePref + name);
    }

    public static GameObject CreateGameObjFullPath(string path)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path));
    }

    /// <summary>
    /// Returns the equipment prefab itself (not an instance); the shooter instantiates it.
    /// </summary>
    public static GameObject LoadEquipPrep(string fileName)
    {
        return Resources.Load<GameObject>(pathGamePref + "equip/" + fileName);
    }
}
