// Stand-in for Mad Level Manager's MadSprite: keeps the fill amount (0..1) of a filled sprite.
using UnityEngine;

namespace MadLevelManager
{
    public class MadSprite : MonoBehaviour
    {
        public float fillValue;
    }
}
