/*
 * Opens an area's info panel: it puts the panel at the area at near-zero scale, then has it grow
 * toward the world point at the screen centre as seen by the UI camera. The blocker is moved into
 * place when an area opens and sent away when it closes.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public Lantevia.Area[] allAreas;
    public Camera uiCam;
    private bool isDragging = false;

    public InfoDisplay infoObject;
    public GameObject blocker;

    // Use this for initialization
    void Start()
    {
        infoObject.Hide(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OpenArea(Lantevia.Area area)
    {
        blocker.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.infoObject.transform.position = area.transform.position;
        this.infoObject.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        // Screen.width / 2 is integer division, so on an odd width the centre rounds down by half
        // a pixel.
        Vector3 pos = uiCam.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
        this.infoObject.Display(area, pos);
    }

    public void CloseArea()
    {
        blocker.transform.localPosition = new Vector3(0f, 1000f, 0f);
    }
}
