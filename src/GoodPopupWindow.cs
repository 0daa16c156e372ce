/*
 * Base for popup windows. It provides title and body setters that ignore missing labels, a lazily
 * collected button list, and relays that turn animation completion into events or a callback.
 * ExitSelf closes the popup by reporting button 0 to the popup manager.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using Elnovex;

public class GoodPopupWindow : MonoBehaviour {

    public delegate void AnimEnterComplete();
    public event AnimEnterComplete OnAnimEnterComplete;

    public delegate void AnimExitComplete();
    public event AnimExitComplete OnAnimExitComplete;

    [SerializeField]
    protected UILabel bodyLabel;

    [SerializeField]
    protected UILabel titleLabel;

    [SerializeField]
    protected List<UIButton> cty;

    [SerializeField]
    protected DOTweenAnimation animEnter;

    [SerializeField]
    protected DOTweenAnimation animExit;

    public UnityEngine.Events.UnityAction OnExitAnimation;
    
    [SerializeField]
    protected bool hideOnButtonPressed = true;

    public bool HideOnButtonPressed
    {
        get
        {
            return hideOnButtonPressed;
        }
    }

    public string BodyText{
        set{
            if (bodyLabel == null) {
                return;
            }
            bodyLabel.text = value;
        }
    }

    public string TitleText {
        set {
            if (titleLabel == null) {
                return;
            }
            titleLabel.text = value;
        }
    }  

    public void ExitSelf()
    {
        ElnovexSingleton<Elnovex.GoodPopupManager>.instance.ButtonPressed(0);
    }

    /// <summary>
    /// When no buttons were assigned in the inspector, collects every child UIButton and keeps the
    /// list. If that search finds nothing, it runs again on the next read.
    /// </summary>
    public List<UIButton> Buttons
    {
        get
        {
            if (cty == null || cty.Count == 0)
            {
                cty = gameObject.transform.GetComponentsInChildren<UIButton>().ToList<UIButton>();
                Debug.Log("Button :" + cty.Count);
            }

            return cty;
        }
    }

    /// <summary>
    /// Invokes the OnExitAnimation action if one is set. OnCompleteExit separately raises the
    /// OnAnimExitComplete event.
    /// </summary>
    public void OnExitAnimationComplete()
    {
        Debug.Log("OneExitAnimationComplete");
        if (OnExitAnimation != null)
        {
            OnExitAnimation();
        }
        
    }

    public void OnCompleteEnter()
    {
        if (OnAnimEnterComplete != null)
            OnAnimEnterComplete();
    }

    public void OnCompleteExit()
    {
        if (OnAnimExitComplete != null)
            OnAnimExitComplete();
    }
}
