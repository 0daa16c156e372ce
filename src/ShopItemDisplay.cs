/*
 * Holds references to one shop entry's widgets; ShopGroupDisplay.Evaluate sets the button,
 * container, bullet icon and rating objects directly through these public fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemDisplay : MonoBehaviour
{
    [SerializeField]
    public UIButton button;
    [SerializeField]
    public UISprite bullet;
    [SerializeField]
    public UISprite container;
    [SerializeField]
    public UI2DSprite bulletIcon;
    [SerializeField]
    public List<GameObject> itemRates;

    [SerializeField]
    private string buyButtonSprite;
    [SerializeField]
    private string buyDisabledButtonSprite;
    [SerializeField]
    private string equipButtonSprite;

    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
