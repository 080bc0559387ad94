// Stand-in for the game's item definition: only what the plug-in uses.
using UnityEngine;

public class Item : UnityEngine.Object
{
    public GameObject spawnPrefab = new GameObject();
}
