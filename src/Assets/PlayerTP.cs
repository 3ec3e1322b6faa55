/*
 * On any collision, moves the player so it ends at reciever's position minus offset, and
 * optionally turns it 180 degrees about the vertical axis.
 */
using UnityEngine;

public class PlayerTP : MonoBehaviour
{
    public GameObject player;
    public GameObject reciever;
    public Vector3 offset;
    public bool negative;
    void OnCollisionEnter()
    {
        player.GetComponent<PlayerControler>().characterController.Move(reciever.transform.position - player.transform.position - offset);
        if(negative){
            player.transform.eulerAngles = player.transform.eulerAngles + new Vector3(0,180,0);
        }
    }
}
