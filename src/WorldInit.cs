/*
 * Spawns a scene's startup objects once in Awake, then removes this component. Persistent prefabs
 * are instantiated and kept across scene loads; the static list stores the prefab assets
 * themselves, so a later WorldInit naming the same prefab skips it. Each non-null entry of prefabs
 * is instantiated every time, plus one item chosen with RandomItem from randomSpawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldInit : MonoBehaviour
{
    public static List<GameObject> instantiatedObjects;

    public GameObject[] prefabs;

    public GameObject[] dontDestroyOnLoadPrefabs;

    public GameObject[] randomSpawn;

    void Awake()
    {
        if (instantiatedObjects == null)
            instantiatedObjects = new List<GameObject>();

        for (int i = 0; i < dontDestroyOnLoadPrefabs.Length; i++)
        {
            if (!instantiatedObjects.Contains(dontDestroyOnLoadPrefabs[i]))
            {
                GameObject go = Instantiate(dontDestroyOnLoadPrefabs[i]);
                DontDestroyOnLoad(go);
                instantiatedObjects.Add(dontDestroyOnLoadPrefabs[i]);
            }
        }

        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null)
            {
                Instantiate(prefabs[i]);
            }
        }

        if (randomSpawn != null && randomSpawn.Length > 0)
        {
            var go = randomSpawn.RandomItem();

            if (go != null)
                Instantiate(go);
        }

        // Removes only this component; its GameObject and everything spawned above stay in place.
        Destroy(this);
    }

    bool Contains(int[] array, int number)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == number)
                return true;
        }

        return false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
