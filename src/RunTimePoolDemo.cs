using DarkTonic.CoreGameKit;
using UnityEngine;

[ExecuteInEditMode]
public class RunTimePoolDemo : MonoBehaviour
{
    [SerializeField]
    private Transform prefab;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Also runs in edit mode, so it adds a pool entry only when the prefab has none yet.
    /// </summary>
    void OnEnable()
    {
        var itemList = PoolBoss.Instance.poolItems;
        if (itemList.Exists(item => item.prefabTransform == this.prefab))
        {
            return;
        }

        var newPoolItem = new PoolBossItem();

        newPoolItem.instancesToPreload = 5;
        newPoolItem.isExpanded = true;
        newPoolItem.allowInstantiateMore = true;
        newPoolItem.logMessages = false;
        newPoolItem.prefabTransform = this.prefab;
        newPoolItem.itemHardLimit = 100;
        // Needs at least two pool categories; index 1 is the second.
        newPoolItem.categoryName = PoolBoss.Instance._categories[1].CatName;

        itemList.Add(newPoolItem);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
