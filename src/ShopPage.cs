/*
 * Lets a shop page restyle its group on demand by calling ShopGroupDisplay.Refresh.
 */
using UnityEngine;
using PathologicalGames;

public class ShopPage : MonoBehaviour
{
    [SerializeField]
    private ShopGroupDisplay shopGroup;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Evaluate()
    {
        shopGroup.Refresh();
    }
}
