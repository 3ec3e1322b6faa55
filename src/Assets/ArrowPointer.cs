/*
 * Draws a texture on the GUI layer near the screen edge that faces a target object. Each physics
 * step, FixedUpdate turns cameraa to look at obj. UpdateSettings then compares the yaw of cameraa
 * with this object's yaw, picks one of eight anchor points, and rebuilds the draw rect and pivot.
 * OnGUI draws the texture in that rect, rotated by angle about the pivot. PlayerControler changes
 * obj and clears texture during a run.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ArrowPointer : MonoBehaviour
{
    public Vector2 size = new Vector2(128,128);
    public Vector2 relativePosition = new Vector2(0,0);
    public Texture2D texture;
    public float angle;
    public GameObject obj;
    public GameObject finishButton;
    public GameObject cameraa;
    public Vector3 buttonRotation, buttonPosition;
    Vector2 pos = new Vector2(0,0);
    public float y;
    public enum AlignmentScreenpoint
 {
     TopLeft, TopMiddle, TopRight,
     LeftMiddle, RightMiddle,
     BottomLeft, BottomMiddle, BottomRight
 }
 public AlignmentScreenpoint ScreenpointToAlign;
 
    // Start is called before the first frame update
    void Start()
    {
        UpdateSettings();
    }
    /// <summary>
    /// Anchors sit 100 pixels in from the screen edges in GUI coordinates, where y grows downward,
    /// so the Top cases use y = 100. The rect is centred on pos, so pivot equals pos: with size
    /// 128x128 and pos (100,100), rect is (36,36,128,128) and pivot is (100,100).
    /// </summary>
    public void UpdateSettings(){
        ScreenpointToAlign = ObjectPositionGet();
        Vector2 result = new Vector2(0, 0);
        switch (ScreenpointToAlign)
             {
                 case AlignmentScreenpoint.TopLeft:
                     result = new Vector2(100, 100);
                     break;
                 case AlignmentScreenpoint.TopMiddle:
                     result = new Vector2(Screen.width / 2, 100);
                     break;
                 case AlignmentScreenpoint.TopRight:
                     result = new Vector2(Screen.width - 100, 100);
                     break;
                 case AlignmentScreenpoint.LeftMiddle:
                     result = new Vector2(100, Screen.height / 2);
                     break;
                 case AlignmentScreenpoint.RightMiddle:
                     result = new Vector2(Screen.width - 100, Screen.height / 2);
                     break;
                 case AlignmentScreenpoint.BottomLeft:
                     result = new Vector2(100, Screen.height - 100);
                     break;
                 case AlignmentScreenpoint.BottomMiddle:
                     result = new Vector2(Screen.width / 2, Screen.height - 100);
                     break;
                 case AlignmentScreenpoint.BottomRight:
                     result = new Vector2(Screen.width - 100, Screen.height - 100);
                     break;
             }
        pos = result + relativePosition;
        rect = new Rect(pos.x - size.x * 0.5f,pos.y - size.y * 0.5f,size.x, size.y);
        pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
    }
    AlignmentScreenpoint ObjectPositionGet(){
        // The turn from the player to the target, in -245..115, the range that the sides are told in.
        float difference = (cameraa.transform.eulerAngles.y - transform.eulerAngles.y + 360 + 245) % 360 - 245;
        // Example: a cameraa yaw of 10 and an own yaw of 350 give (10-350+605)%360-245 = 20, which
        // is TopMiddle. Yaws of 100 and 0 give 100, which is RightMiddle. Values from -200 to -160
        // reach the final else and give BottomMiddle.
        if(difference < 25 && difference > -25){
            return (AlignmentScreenpoint.TopMiddle);
        }else if(difference < -25 && difference > -70){
            return (AlignmentScreenpoint.TopLeft);
        }else if(difference < 70 && difference > 25){
            return (AlignmentScreenpoint.TopRight);
        }else if(difference < -70 && difference > -115){
            return (AlignmentScreenpoint.LeftMiddle);
        }else if(difference < -115 && difference > -160){
            return (AlignmentScreenpoint.BottomLeft);
        }else if(difference < 115 && difference > 70 || difference < -245 && difference > -300){
            return (AlignmentScreenpoint.RightMiddle);
        }else if(difference < -200 && difference > -245){
            return (AlignmentScreenpoint.BottomRight);
        }else{
            return (AlignmentScreenpoint.BottomMiddle);
        }
    }
    void FixedUpdate() {
        // Turning cameraa toward obj first is what makes its yaw point at the target when
        // ObjectPositionGet reads it.
        cameraa.transform.LookAt(obj.transform.position);
        UpdateSettings();
    }
    private Rect rect;
    private Vector2 pivot;
    void OnGUI()
    {
        GUI.depth = 1;
        if (Application.isEditor){
            UpdateSettings();
        }
        // The GUI matrix is saved and restored so the rotation applies only to this texture and
        // not to later GUI drawing.
        var matrix = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.DrawTexture(rect, texture);
        GUI.matrix = matrix;
    }
}
