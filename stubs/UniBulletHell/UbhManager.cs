// Stand-in for Uni Bullet Hell's UbhManager: holds the scale-to-fit setting.
using UnityEngine;

public class UbhManager : MonoBehaviour
{
    public bool _ScaleToFit;
}
