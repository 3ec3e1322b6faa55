/*
 * In Start, gives each camera in cams a new screen-sized render texture with a 24-bit depth
 * buffer, releasing any earlier one. Each texture is shown on the material at the same index in
 * mats.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortalTextureSetpup : MonoBehaviour
{

    public List<Camera> cams = new List<Camera>();
    public List<Material> mats = new List<Material>();
    void Start()
    {
        for(int i = 0; i < cams.Count; i++){
            if(cams[i].targetTexture != null)
            {
                cams[i].targetTexture.Release();
            }
            cams[i].targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
            mats[i].mainTexture = cams[i].targetTexture;
        }
    }
    void Update()
    {
        
    }
}
