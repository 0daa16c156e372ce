// The scenes of the game, built in code as Unity would load them from its scene files.
using System.Linq;
using System.Reflection;
using Elnovex;
using MadLevelManager;
using PathologicalGames;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Program.Main subscribes this to Host.SceneLoading, so it receives the name of each scene
    /// being loaded. Any name other than the two checked here builds nothing.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "TitleScene")
        {
            BuildTitle();
        }
        else if (scene == "MapScene")
        {
            BuildMap();
        }
    }

    /// <summary>
    /// The title: the title code, analytics, the popup manager and the start button.
    /// </summary>
    public static TempTitleScreenCode BuildTitle()
    {
        // Each scene builds its own popup manager, so BuildMap calls this again rather than
        // sharing the title's.
        BuildPopupManager();
        var title = new GameObject("Title").AddComponent<TempTitleScreenCode>();
        title.gameObject.AddComponent<AnalyticsCaller>();
        // Clicking StartButton calls StartGame on the title component, through the EventDelegate
        // that Button adds to onClick.
        Button("StartButton", title, "StartGame");
        return title;
    }

    /// <summary>
    /// The level-select map: the controller with its labels, fight button, boss list, layout with one icon a level, and panel.
    /// </summary>
    public static V5MapController BuildMap()
    {
        BuildPopupManager();
        new GameObject("Panel").AddComponent<MadPanel>();
        var layout = new GameObject("Layout").AddComponent<MadLevelAbstractLayout>();
        new GameObject("Drag").AddComponent<MadDragStopDraggable>().transform.parent = layout.transform;
        // Only entries of type Level in the active configuration get an icon and are counted for
        // bosses. Entries of any other type are skipped.
        var levels = MadLevelConfiguration.GetActive().levels.Where(l => l.type == MadLevel.Type.Level).ToList();
        foreach (var level in levels)
        {
            new GameObject(level.name).AddComponent<MadLevelIcon>().transform.parent = layout.transform;
        }
        var holder = new GameObject("Map");
        holder.SetActive(false);
        var map = holder.AddComponent<V5MapController>();
        map.coins = new GameObject("Coins").AddComponent<UILabel>();
        map.gems = new GameObject("Gems").AddComponent<UILabel>();
        map.bossname = new GameObject("BossName").AddComponent<UILabel>();
        map.bossSprite = new GameObject("BossSprite").AddComponent<UISprite>();
        map.fightSprite = new GameObject("FightSprite").AddComponent<UISprite>();
        map.fightContainer = new GameObject("FightContainer");
        map.fight = Button("Fight", map, "LoadThisScene");
        map.fight.transform.parent = map.fightContainer.transform;
        map.madlevelLayout = layout;
        map.boss = holder.AddComponent<V5MapControllerListener>();
        // Levels are grouped by their arguments string, and each group becomes one Boss named by
        // that string, with the scene of the group's last level. For example, levels A1 and A2
        // with "Alpha" and B1 with "Beta" give two bosses: Alpha with A2's scene and Beta with
        // B1's.
        map.boss.boss = levels.GroupBy(l => l.arguments).Select(g => new Boss { bossName = g.Key, sceneName = g.Last().sceneName }).ToArray();
        // Messages the layout sends when an icon is activated go to the holder, where both the
        // controller and the listener sit.
        layout.onIconActivateMessageReceiver = holder;
        holder.SetActive(true);
        return map;
    }

    /// <summary>
    /// The popup manager of a scene: its "Popup" pool, decors, dialog and PopupCore.
    /// </summary>
    public static GoodPopupManager BuildPopupManager()
    {
        new GameObject("PopupPool").AddComponent<SpawnPool>();
        var holder = new GameObject("PopupManager");
        holder.SetActive(false);
        var manager = holder.AddComponent<GoodPopupManager>();
        Set(manager, "despawnDelay", 0.3f);
        foreach (string decor in new[] { "overlay", "leftDecor", "rightDecor", "topDecor" })
        {
            var decorObject = new GameObject(decor);
            decorObject.SetActive(false);
            // Each decor name in the list is a field name of GoodPopupManager, which Set fills by
            // reflection. Every decor object starts hidden.
            Set(manager, decor, decorObject);
        }
        var dialog = new GameObject("Dialog").AddComponent<GoodPopupDialog>();
        Set(dialog, "dialogLabel", dialog.gameObject.AddComponent<UILabel>());
        // The dialog is deactivated only after its label is set, and then handed to the manager as
        // its current dialog.
        dialog.gameObject.SetActive(false);
        manager.currentDialog = dialog;
        holder.AddComponent<PopupCore>();
        holder.SetActive(true);
        return manager;
    }

    /// <summary>
    /// Makes a named UIButton whose onClick calls the method named by method on target.
    /// </summary>
    static UIButton Button(string name, MonoBehaviour target, string method)
    {
        var button = new GameObject(name).AddComponent<UIButton>();
        button.onClick.Add(new EventDelegate(target, method));
        return button;
    }

    /// <summary>
    /// Sets a serialized field, as the scene file does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // Starts at the runtime type and walks up the base types. GetField with NonPublic does not
        // return private fields declared in a base class, so a field declared there is found only
        // once the loop reaches that class.
        var type = target.GetType();
        while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
        {
            // If no class in the chain has the field, type becomes null after object, and the next
            // GetField call throws NullReferenceException.
            type = type.BaseType;
        }
        // The field is looked up again on the class that declares it. value must be assignable to
        // the field's type, or SetValue throws.
        type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
