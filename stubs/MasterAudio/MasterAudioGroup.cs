// Stand-in for Master Audio's MasterAudioGroup: a sound group named by its GameObject, in the bus busName.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudioGroup : MonoBehaviour
    {
        public string busName;
    }
}
