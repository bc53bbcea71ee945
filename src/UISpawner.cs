/*
 * Sets up the game's manager objects in each scene and sends them a notification once loading is
 * done. Awake resets the post-load state, records whether this is the spawn scene, creates each
 * missing manager from its prefab, and then caches the tagged objects. Start, outside the spawn
 * scene, calls OnPostLoad on every object in the first static list and then on every object in the
 * second. Objects that register after that are called right away. The lists and flags are static,
 * so they last across scenes and instances.
 */
using UnityEngine;
using System.Collections.Generic;
using PriraRia.Analytics;

public class UISpawner : MonoBehaviour
{
    public GameObject saveGameManager;
    public GameObject uiManager;
    public GameObject sharedParticles;
    public GameObject preallocatedObjects;
    public GameObject persistantDataManager;
    public GameObject audioController;
    public GameObject dayNightCycle;
    public GameObject achievements;
    public GameObject storeItems;
    public GameObject dynamicBinPrefab;
    public GameObject analyticsManager;
    public GameObject socialNetworkManager;
    public bool spawnScene = false;
    /// <summary>
    /// Nothing in this class sets this to true, so it stays false.
    /// </summary>
    private bool testSpawnScene = false; //internal varaiable used to test spawn scene during playtests
    private static bool spawnSceneActive = false;
    public interface PostLoadMessage
    {
        void OnPostLoad();
    }

    /// <summary>
    /// The two lists set the order of notifications: every object in the first list is notified
    /// before any object in the second.
    /// </summary>
    private static List<PostLoadMessage> postLoadingMessageObjects = new List<PostLoadMessage>();
    private static List<PostLoadMessage> postLoadingMessageObjects2 = new List<PostLoadMessage>();
    private static bool postLoadingCalled = false;
    private static bool spawned = false;
    public static void RegisterPostLoadMessageObject(PostLoadMessage postLoad)
    {
        // Registering the same object twice is ignored. An object that registers after Start has
        // already sent the notification gets it immediately, except in the spawn scene.
        if(!postLoadingMessageObjects.Contains(postLoad))
        {
            postLoadingMessageObjects.Add(postLoad);
            if (postLoadingCalled && !spawnSceneActive)
            {
                postLoad.OnPostLoad();
            }
        }
    }

    public static void RegisterPostLoadMessageObject2(PostLoadMessage postLoad)
    {
        if (!postLoadingMessageObjects2.Contains(postLoad))
        {
            postLoadingMessageObjects2.Add(postLoad);
            if (postLoadingCalled && !spawnSceneActive)
            {
                postLoad.OnPostLoad();
            }
        }
    }

    public static void UnregisterPostLoadMessageObject(PostLoadMessage postLoad)
    {
        postLoadingMessageObjects.Remove(postLoad);
    }

    public static void UnregisterPostLoadMessageObject2(PostLoadMessage postLoad)
    {
        postLoadingMessageObjects2.Remove(postLoad);
    }

    private void SpawnPrefabs(bool gamePlaying)
    {
        // The spawn scene creates managers when called from BuildProcess with gamePlaying false.
        // In play mode in the editor, managers are created once per session, because the spawned
        // flag is static, so a scene can be played directly without the spawn scene.
        if ((spawnScene && testSpawnScene) ||
            (spawnScene && !gamePlaying) ||
            (gamePlaying && Application.isEditor && testSpawnScene == false && spawned == false))
        {
            // From BuildProcess this sets spawned to false, so it doesn't block the spawn for a
            // later editor play.
            spawned = gamePlaying;
            if (AnalyticsManager.InstanceExists() == false)
            {
                Instantiate(analyticsManager, transform.position, transform.rotation);
            }
            if(SaveGameManager.InstanceExists() == false)
            {
                Instantiate(saveGameManager, transform.position, transform.rotation);
            }
            if(DynamicBin.InstanceExists() == false)
            {
                Instantiate(dynamicBinPrefab, transform.position, transform.rotation);
            }
            if (SharedParticles.InstanceExists() == false)
            {
                Instantiate(sharedParticles, transform.position, transform.rotation);
            }
            if (SocialNetworkSingleton.InstanceExists() == false)
            {
                Instantiate(socialNetworkManager, transform.position, transform.rotation);
            }
            // Persistent data that already exists is sent a PersistData message instead of being
            // created again.
            PersistantDataSingleton persistData = PersistantDataSingleton.GetInstance();
            if(persistData == null)
            {
                Instantiate(persistantDataManager, transform.position, transform.rotation);
            }
            else
            {
                persistData.gameObject.SendMessage("PersistData");
            }
            if (AudioControllerSingleton.InstanceExists() == false)
            {
                Instantiate(audioController, transform.position, transform.rotation);
            }
            UIMenuManager menuManager = UIMenuManager.GetInstance();
            if (menuManager == null)
            {
                Instantiate(uiManager, transform.position, transform.rotation);
            }
            if (DayNightCycle.InstanceExists() == false)
            {
                Instantiate(dayNightCycle, transform.position, transform.rotation);
            }
            if (ObjectPoolManager.InstanceExists() == false)
            {
                Instantiate(preallocatedObjects, transform.position, transform.rotation);
            }
            if (InGameAchievementManager.InstanceExists() == false)
            {
                Instantiate(achievements, transform.position, transform.rotation);
            }
            if (Store.InstanceExists() == false)
            {
                Instantiate(storeItems, transform.position, transform.rotation);
            }
        }
    }

    /// <summary>
    /// This creates the prefabs outside play, which only does anything when spawnScene is true. It
    /// then clears the prefab fields, but saveGameManager, analyticsManager and
    /// socialNetworkManager keep their values.
    /// </summary>
    public void BuildProcess()
    {
        SpawnPrefabs(false);
        uiManager = null;
        sharedParticles = null;
        preallocatedObjects = null;
        persistantDataManager = null;
        audioController = null;
        dayNightCycle = null;
        achievements = null;
        storeItems = null;
        dynamicBinPrefab = null;
    }

    public void Awake()
    {
        // The flag is reset for each scene, so objects that register while this scene loads wait
        // until Start instead of being called early.
        postLoadingCalled = false;
        spawnSceneActive = spawnScene;
        SpawnPrefabs(true);
        //Cache the unique objects
        CachedUniqueTagObjectMap.AquireCachedObjects();
    }

    void Start()
    {
        if(spawnScene)
        {
            return;
        }

        postLoadingCalled = true;
        // The loop runs backwards so RemoveAt doesn't skip entries. An object registered during
        // this loop is called at once by the register method and is not visited again.
        for (int i = postLoadingMessageObjects.Count - 1; i >= 0; i--)
        {
            if(postLoadingMessageObjects[i] != null)
            {
                postLoadingMessageObjects[i].OnPostLoad();
            }
            else
            {
                postLoadingMessageObjects.RemoveAt(i);
            }
        }

        for (int i = postLoadingMessageObjects2.Count - 1; i >= 0; i--)
        {
            if (postLoadingMessageObjects2[i] != null)
            {
                postLoadingMessageObjects2[i].OnPostLoad();
            }
            else
            {
                postLoadingMessageObjects2.RemoveAt(i);
            }
        }

    }
}
