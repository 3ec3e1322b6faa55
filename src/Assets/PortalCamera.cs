/*
 * Keeps this camera placed opposite portalTo by the player's offset from lookAtPortal and aimed at
 * portalTo. It does this in LateUpdate so it follows the player's movement from the same frame.
 */
using UnityEngine;

public class PortalCamera : MonoBehaviour
{

    public Transform player;
    public Transform portalTo;
    public Transform lookAtPortal;
    public bool neg;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 playerOffsetFromPortal = player.position - lookAtPortal.position;
        if(!neg){
            transform.position = portalTo.position - playerOffsetFromPortal;
        }else{
            // With neg set, the y of the usual position is negated, which mirrors the camera
            // through y = 0.
            transform.position = new Vector3(portalTo.position.x,-portalTo.position.y,portalTo.position.z) - new Vector3(playerOffsetFromPortal.x,-playerOffsetFromPortal.y,playerOffsetFromPortal.z);
        }
        transform.LookAt(portalTo.transform.position);
    }
}
