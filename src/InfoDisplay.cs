/*
 * Animates an info panel between a source area and a target point: it grows from near zero to full
 * size when shown and shrinks back when hidden, while a blocker object is moved into view or far
 * away. Display and Hide set the flags that Update advances each frame. Both animations share
 * transTime, which resets whenever one of them starts or ends.
 */
using DG.Tweening;
using UnityEngine;

public class InfoDisplay : MonoBehaviour
{
    private Vector3 targetPos = Vector3.zero;
    private Vector3 srcPos = Vector3.zero;
    private bool isShowing = false;
    private bool isHiding = false;
    private float transTime = 0f;

    public float showDuration = 2f;
    public float hideDuration = 1f;

    public GameObject blocker;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
	    if (this.isShowing)
	    {
	        transTime += Time.deltaTime;
            // val is the fraction of the animation that has passed. With showDuration 2 and
            // transTime 0.5 it is 0.25, so the panel is a quarter of the way along and about a
            // quarter of full size. Lerp clamps values above 1, so the last frame lands on the
            // target.
            float val = transTime / this.showDuration;
            this.transform.position = Vector3.Lerp(srcPos, targetPos, val);
            this.transform.localScale = Vector3.Lerp(new Vector3(0.001f, 0.001f, 0.001f), Vector3.one, val);

            if (transTime >= this.showDuration)
            {
                this.isShowing = false;
                transTime = 0f;
            }
	    }

        if (this.isHiding)
        {
            transTime += Time.deltaTime;
            float val = transTime / this.hideDuration;
            this.transform.position = Vector3.Lerp(targetPos, srcPos, val);
            this.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(0.001f, 0.001f, 0.001f), val);

            if (transTime >= this.hideDuration)
            {
                this.isHiding = false;
                transTime = 0f;
                // The blocker goes 1000 units up, out of view, once the panel is hidden.
                blocker.transform.localPosition = new Vector3(0f, 1000f, 0f);
            }
        }
    }

    public void Display(Lantevia.Area srcArea, Vector3 targetPosition)
    {
        this.targetPos = targetPosition;
        this.isShowing = true;
        this.isHiding = false;
        this.srcPos = srcArea.transform.position;
        this.transTime = 0f;
    }

    public void Hide(bool immediate = false)
    {
        if (immediate)
        {
            this.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            blocker.transform.localPosition = new Vector3(0f, 1000f, 0f);
            return;
        }

        // Hiding starts from the panel's current position, so hiding partway through a show does
        // not make the panel jump.
        this.targetPos = this.transform.position;
        this.isHiding = true;
        this.isShowing = false;
        this.transTime = 0f;
        blocker.transform.localPosition = new Vector3(0f, 0f, 0f);
    }
}
