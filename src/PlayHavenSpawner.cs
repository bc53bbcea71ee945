/*
 * Creates the PlayHaven manager prefab once per run and keeps it across scene loads; the static
 * flag stops later spawners, and every spawner destroys itself.
 */
using UnityEngine;

public class PlayHavenSpawner : MonoBehaviour
{
    public GameObject playHavenManager;
    static bool spawned = false;

    void Start()
    {
        if (!spawned && playHavenManager != null)
        {
            spawned = true;
            GameObject instance = (GameObject)Instantiate(playHavenManager);
            DontDestroyOnLoad(instance);
            instance.transform.parent = null;
        }

        Destroy(gameObject);
    }

    void Update()
    {
    }
}
