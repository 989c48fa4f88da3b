/*
 * At Start, scales this object by the screen's aspect ratio, with y = scaleOnRatio1.y ×
 * width/height. At 1920×1080 with the default 0.1, x is 0.1 and y is about 0.178.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour {
    
    public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);
    private Transform myTrans;
    private float widthHeightRatio;
    
    private void Start () {
        myTrans = transform;
        SetScale();
    }
    
    private void SetScale () {
        widthHeightRatio = (float)Screen.width / (float)Screen.height; //width:height 

        myTrans.localScale = new Vector3(scaleOnRatio1.x, widthHeightRatio * scaleOnRatio1.y, 1);
    }
}
