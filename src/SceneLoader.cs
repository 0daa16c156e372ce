/*
 * Loads and unloads scenes in configured groups and reports progress through static events. Start
 * runs the first group. Each action is taken in order: its progress and text are announced, then
 * after its delay the scene is loaded additively (awaiting the async load) or unloaded. OnFinished
 * fires after the whole group. LoadNextGroup runs the following group the same way. The UnloadAll
 * overloads tear down every scene but the first, then load either a named scene or the Level
 * Select level.
 */
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.CoreGameKit;
using System.Collections;
using NodeCanvas.StateMachines;
using UnityEngine.SceneManagement;
using System;
using MadLevelManager;
using EasyEditor;

/// <summary>
/// One step of a group: load or unload sceneName after afterDelay seconds, showing displayText
/// while it runs; isActiveScene makes a loaded scene the active one.
/// </summary>
[Serializable]
public class SceneLoadAction
{
    public enum Mode
    {
        Load,
        Unload
    }

    public bool isActiveScene;
    public Mode mode;
    public string sceneName;
    public float afterDelay;
    public string displayText;
}

public class SceneLoader : MonoBehaviour {
    public delegate void OnSceneLoadingFinishedEvent();
    public delegate void OnSceneLoadedEvent(string scene);
    public delegate void OnSceneUnloadedEvent(string scene);
    public delegate void OnProgressUpdatedEvent(float progress, string text);

    /// <summary>
    /// Events are static, so listeners subscribe without a SceneLoader reference and hear every
    /// loader.
    /// </summary>
    public static event OnSceneLoadingFinishedEvent OnFinished;
    public static event OnSceneLoadedEvent OnLoaded;
    public static event OnSceneUnloadedEvent OnUnloaded;
    public static event OnProgressUpdatedEvent OnProgressUpdated;

    static SceneLoader instance;

    [SerializeField]
    bool startOnAwake;

    int currentGroup = 0;
    public List<SceneLoaderGroup> sceneActionGroups;

    public static SceneLoader Instance
    {
        get
        {
            return instance;
        }
    }

    public float Progress
    {
        get
        {
            return 0;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        var args = MadLevel.arguments;
        StartCoroutine(CoLoading());
    }

    private void Update()
    {
    }

    [Inspector]
    public void UnloadAll(float delay = 0)
    {
        StartCoroutine(CoUnloading(delay));

    }

    [Inspector]
    public void UnloadAll(string sceneAtEnd )
    {
        StartCoroutine(CoUnloading(sceneAtEnd));
    }

    public void Unload(string sceneName)
    {
        SceneManager.UnloadScene(sceneName);
    }

    public void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    /// <summary>
    /// Scenes are taken from the end of a snapshot until one remains, so the first loaded scene
    /// stays until LoadScene replaces everything in single mode.
    /// </summary>
    IEnumerator CoUnloading( string sceneAtEnd  )
    {
        var sceneList = new List<Scene>( SceneManager.GetAllScenes() );

        while (sceneList.Count > 1 )
        {
            var s = sceneList[sceneList.Count - 1];
            sceneList.Remove(s);
            SceneManager.UnloadScene(s.name);

            yield return new WaitForSeconds(Time.deltaTime);
        }

        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene( sceneAtEnd );
    }

    IEnumerator CoUnloading( float delay )
    {
        DestroyArea.Instance.DestroyCenter();

        // The snapshot is taken before the loading scene is added, so that scene is never unloaded
        // here and stays up during the teardown.
        var sceneList = new List<Scene>(SceneManager.GetAllScenes());

        SceneManager.LoadScene("LoadingScene(Map)", LoadSceneMode.Additive);

        // Waits at least one frame even when delay is 0.
        yield return new WaitForSeconds(Mathf.Max(delay,Time.deltaTime ));

        while (sceneList.Count > 1 )
        {
            var s = sceneList[ sceneList.Count - 1 ];
            sceneList.Remove( s );
            SceneManager.UnloadScene( s.name );

            yield return new WaitForSeconds( 0.15f );
        }

        yield return new WaitForSeconds(1.0f);

        MadLevelManager.MadLevel.LoadLevelByName( "Level Select" );
    }

    IEnumerator CoLoading()
    {
        var sceneGroup = sceneActionGroups[currentGroup];

        for(; !sceneGroup.IsEmpty; )
        {
            var scene = sceneGroup.Pop();

            if (OnProgressUpdated != null)
            {
                // Pop has already advanced the group, so the first of four actions reports 0.25.
                OnProgressUpdated( sceneGroup.Progress, scene.displayText );
            }

            yield return new WaitForSeconds( scene.afterDelay );
            if ( scene.mode == SceneLoadAction.Mode.Load)
            {
                // Yielding the AsyncOperation resumes only after the load completes, so OnLoaded
                // and SetActiveScene see the new scene.
                yield return SceneManager.LoadSceneAsync(scene.sceneName, LoadSceneMode.Additive);
                if (OnLoaded != null)
                {
                    OnLoaded(scene.sceneName);
                }

                if( scene.isActiveScene )
                    SceneManager.SetActiveScene(SceneManager.GetSceneAt(  SceneManager.sceneCount - 1 ) );
            }
            else
            {
                SceneManager.UnloadScene(scene.sceneName);
            }
        }

        yield return null;

        if( OnFinished != null)
        {
            OnFinished();
        }
    }

    [Inspector]
    public void LoadNextGroup()
    {
        currentGroup++;
        StartCoroutine(CoLoading());
    }
}

[Serializable]
public class SceneLoaderGroup
{
    /// <summary>
    /// Fraction of actions popped so far, from 0 to 1.
    /// </summary>
    [SerializeField]
    private float progress;
    public List<SceneLoadAction> actions;
    int currentAction = 0;

    public float Progress
    {
        get
        {
            return progress;
        }
    }

    public bool IsEmpty
    {
        get
        {
            return currentAction >= actions.Count;
        }
    }

    /// <summary>
    /// Callers must check IsEmpty first, because Pop indexes the next action directly; progress
    /// becomes popped over total, so 1 of 4 gives 0.25.
    /// </summary>
    public SceneLoadAction Pop()
    {
        var result = actions[currentAction];

        currentAction++;
        progress = (float)currentAction / actions.Count;

        return result;
    }
}
