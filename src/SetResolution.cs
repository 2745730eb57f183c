/*
 * Keeps a fixed 1280x720 aspect ratio on any screen by giving every camera, at start, the same
 * centred viewport rectangle, with bars above and below or at the sides.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour {
    void Start()
    {
        SetViewport(1280f,720f);
    }

    //fWidth持宽,  fHeight补高
    public void SetViewport(float fWidth, float fHeight)
    {
        float  curWidth = Screen.width;  //实现全屏的宽
        float  curHeight = Screen.height; //实现全屏的高       
        float fRectX = 0.0f;    //启示坐标X
        float fRectY = 0.0f;    //起始坐标Y
        float fRecWidth = 1f;   //矩形绘制宽度
        float fRecHeight = 1.0f;//举行绘制高度
      
        //固定宽度-补充高度
        if (fWidth / fHeight > curWidth / curHeight)
        {
            fRecWidth = 1;
            // For example, a 1280x1024 screen gives height 720*1280/1280/1024 ≈ 0.70 and Y ≈ 0.15,
            // so equal bars sit top and bottom.
            fRecHeight = (fHeight * curWidth) / fWidth / curHeight; 
            fRectY = (1 - fRecHeight)/2;
        }
        //固定高度-补充宽度
        else if (fWidth / fHeight < curWidth / curHeight)
        {            
            fRecHeight = 1;
            fRecWidth =  (fWidth * curHeight) / fHeight / curWidth;
            fRectX = (1 - fRecWidth) / 2;
        }
        // When the ratios match, the rect stays full screen.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            Camera.allCameras[i].rect = new Rect(fRectX, fRectY, fRecWidth, fRecHeight);  //一个屏幕内的矩形绘制区域
        }        
    }   
}
