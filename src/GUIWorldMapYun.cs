/*
 * Drifts world-map clouds horizontally across their parent. Each cloud in cloudList is paired by
 * index with a YunPre that holds a random start side (x = 900 or -900), the opposite end, a fixed
 * row height and a random speed. Start builds these and places each cloud at its start. Update
 * steps every cloud toward its end and, once a cloud arrives, picks a new random route for it.
 */
using System;
using UnityEngine;

public class YunPre
{
    public Vector3 startPos;
    public Vector3 endPos;

    public float speed;
}

public class GUIWorldMapYun : MonoBehaviour
{
    /// <summary>
    /// Row height for each cloud, by cloud index: -350, 0 and 350.
    /// </summary>
    private int[] posys = new int[]{-350,0,350};

    private float[] moveSpeeds = new float[] { 0.5f, 0.8f, 1.0f };

    public PackedSprite[] cloudList;

    public YunPre[] yunPres;

    private float randomDeltaTime;

    private void Start()
    {
        yunPres = new YunPre[cloudList.Length];

        for (int i = 0; i < cloudList.Length; i ++)
        {
            yunPres[i] = new YunPre();
        }

        for (int i = 0; i < cloudList.Length; i++)        
        {
            int y = posys[i];
            int startX = 0;
            int endX = 0;
            // Integer Random.Range excludes the max, so this is 0 or 1; 0 starts at the right
            // (900) and moves left.
            int isLeft = UnityEngine.Random.Range(0,2);
            if (isLeft == 0)
            {
                startX = 900;
                endX = -900;
            }else{
                startX = -900;
                endX = 900;
            }

            yunPres[i].startPos = new Vector3(startX, y, 0);
            yunPres[i].endPos = new Vector3(endX, y, 0);
            int speedRandom = UnityEngine.Random.Range(0,3);
            yunPres[i].speed = moveSpeeds[speedRandom];

            cloudList[i].transform.localPosition = yunPres[i].startPos;
        }        
    }

    private void Update()
    {
        for (int i = 0; i < cloudList.Length; ++i)
        {
            // The exact float compare holds because MoveTowards returns the target itself once it
            // is within one step.
            if (cloudList[i].transform.localPosition.x == yunPres[i].endPos.x)
            {                
                //动态生成并播放                
                int y = posys[i];
                int startX = 0;
                int endX = 0;
                int isLeft = UnityEngine.Random.Range(0, 2);
                if (isLeft == 0)
                {
                    startX = 900;
                    endX = -900;
                }
                else
                {
                    startX = -900;
                    endX = 900;
                }
                yunPres[i].startPos = new Vector3(startX, y, 0);
                yunPres[i].endPos = new Vector3(endX, y, 0);
                int speedRandom = UnityEngine.Random.Range(0,3);
                yunPres[i].speed = moveSpeeds[speedRandom];
                
                cloudList[i].transform.localPosition = yunPres[i].startPos;       
            }

            // Speed is a distance per frame: at 0.8, a cloud crosses the 1800 units in 2250
            // frames.
            cloudList[i].transform.localPosition = Vector3.MoveTowards(cloudList[i].transform.localPosition, yunPres[i].endPos, yunPres[i].speed);         
        }
    }
}
