/*
 * Shows a 2D collider area for two seconds on request. Awake hides it, and DestroyCenter runs a
 * coroutine that enables it, waits, then disables it. Overlapping calls each schedule their own
 * disable.
 */
using System.Collections;
using UnityEngine;

public class DestroyArea : MonoBehaviour {

    [SerializeField]
    private BoxCollider2D center;

    public static DestroyArea instance;
    public static DestroyArea Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DestroyArea>();
            }
            return instance;
        }
    }

    void Awake()
    {
        center.gameObject.SetActive(false);
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void DestroyCenter()
    {
        StartCoroutine(CoDestroyCenter());
    }

    IEnumerator CoDestroyCenter()
    {
        center.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        center.gameObject.SetActive(false);
    }
}
