/*
 * Drives a first-person player with mouse look, walking and jumping on the ground under gravity,
 * and a raycast that lets E start or finish a timed run. Starting a run points the ArrowPointer on
 * the same object at its finish button. Finishing clears that pointer's texture and compares the
 * time with the best time kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerControler : MonoBehaviour
{

    public float speed = 6.0F;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    public float camSens = 0.25f;
    public float maxDistance = 3.0f;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 lastMouse = new Vector3(255, 255, 255);
    public CharacterController characterController;
    public int LookingAt;
    public Text timerText;
    public Text PressButtonText;
    public float timer;
    public bool timerStart;
    public bool finished;
    public float highscore = 999.0f;
    void Update()
    {
        //Get mouse input, transform it to 3D space and add it to rotation
        lastMouse = Input.mousePosition - lastMouse;
        // The mouse delta since the last frame becomes pitch and yaw. Moving the mouse 40 pixels
        // right with camSens 0.25 adds 10 degrees of yaw, and moving it up lowers the x angle,
        // which tilts the view upward.
        lastMouse = new Vector3(-lastMouse.y * camSens, lastMouse.x * camSens, 0);
        lastMouse = new Vector3(transform.eulerAngles.x + lastMouse.x, transform.eulerAngles.y + lastMouse.y, 0);
        transform.eulerAngles = lastMouse;
        lastMouse = Input.mousePosition;


        //move the character
        CharacterController controller = GetComponent<CharacterController>();
        // Input is read only on the ground, so in the air the last horizontal velocity is kept
        // while gravity keeps adding to the downward speed.
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetButton("Jump"))
                moveDirection.y = jumpSpeed;

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);



        RaycastHit hit;
 
        if (Physics.Raycast(transform.position, transform.forward, out hit, maxDistance))
        {
            if (hit.collider.gameObject.CompareTag("Button")){
                LookingAt = 1;
                PressButtonText.text = "Press E to start timer";
            }
            else if(hit.collider.gameObject.CompareTag("Finish") && timerStart){
                LookingAt = 2;
                PressButtonText.text = "Press E to Finish";
            }else{
                LookingAt = 0;
                PressButtonText.text = "";
            }
        }
        else
        {
            //else you didn't hit anything.
            LookingAt = 0;
            PressButtonText.text = "";
        }
        // Pressing E at the start button while a run is already timing resets the time to zero,
        // which restarts the run.
        if(LookingAt == 1 && Input.GetKeyDown(KeyCode.E)){
            if(timerStart){
                timer = 0;
            }
            timerStart = true;
            GetComponent<ArrowPointer>().obj = GetComponent<ArrowPointer>().finishButton;
        }
        if(LookingAt == 2 && Input.GetKeyDown(KeyCode.E)){
            timerStart = false;
            finished = true;
            GetComponent<ArrowPointer>().texture = null;
        }

        if(timerStart){
            timer += Time.deltaTime;
            timerText.text = timer.ToString("0.00") + " s";
        }

        // finished is cleared at the end so the comparison and save run once per completed run. A
        // time equal to the stored best also counts as a new best.
        if(finished){
            highscore = PlayerPrefs.GetFloat("highscore");
            if(timer <= highscore){
                timerText.text = "You have beat the highscore!!\nNew Highscore is: " + timer.ToString("0.00");
                highscore = timer;
                PlayerPrefs.SetFloat("highscore", highscore);
                PlayerPrefs.Save();
            }else{
                timerText.text = "Highscore: " + highscore.ToString("0.00") + "\nYou managed: " + timer.ToString("0.00");
            }
            finished = false;
        }
    }
}
