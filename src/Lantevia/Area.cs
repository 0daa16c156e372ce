using UnityEngine;

namespace Lantevia
{
    /// <summary>
    /// Marker component; InfoDisplay and MapController read only its transform position.
    /// </summary>
    public class Area : MonoBehaviour
    {

        void Start()
        {
      
        }

        // Update is called once per frame
        void Update()
        {
        
        }
    }
}
