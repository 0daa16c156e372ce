using UnityEngine;
using EasyEditor;
using MadLevelManager;

/// <summary>
/// Data demo.
/// </summary>
public class DataDemo : MonoBehaviour
{

    /// <summary>
    /// With 3, ImportProfile leaves Level1 completed, Level2 open and every later level locked.
    /// </summary>
    [SerializeField]
    /// <summary>
    /// The first locked level.
    /// </summary>
    int firstLockedLevel = 3;

    /// <summary>
    /// Holds the JSON written by DatabaseExport so that DatabaseImport can read it back.
    /// </summary>
    [SerializeField]
    /// <summary>
    /// The saved subscription.
    /// </summary>
    string savedSubscription = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Save01 this instance.
    /// </summary>
    [Inspector]
    public void Save01()
    {
        InventoryData.Save();
    }

    /// <summary>
    /// Shows the export string.
    /// </summary>
    [Inspector]
    public void ShowExportString()
    {
        Debug.Log(PlayerData.Export());
    }

    /// <summary>
    /// Exports the profile.
    /// </summary>
    [Inspector]
    public void ExportProfile()
    {
        Debug.Log(PlayerData.ExportProfile());
    }

    /// <summary>
    /// Imports the profile.
    /// </summary>
    [Inspector]
    public void ImportProfile()
    {
        PlayerData.ImportProfile(firstLockedLevel);
    }

    /// <summary>
    /// Databases the export.
    /// </summary>
    [Inspector]
    public void DatabaseExport()
    {
        savedSubscription = PlayerData.Export();
    }

    /// <summary>
    /// Databases the import.
    /// </summary>
    [Inspector]
    public void DatabaseImport()
    {
        PlayerData.Import(savedSubscription);

        // Reloads the level so the imported lock state and totals take effect on screen.
        MadLevel.ReloadCurrent();
    }

    /// <summary>
    /// Buy this instance.
    /// </summary>
    [Inspector]
    public void Buy()
    {
        InventoryData.Bought("magnum1", "Steve");
    }

    /// <summary>
    /// Equip this instance.
    /// </summary>
    [Inspector]
    public void Equip()
    {
        InventoryData.Equip("magnum1", true, "Steve");
    }

    /// <summary>
    /// Demo01 this instance.
    /// </summary>
    [Inspector]
    public void Demo01()
    {
    }
}
