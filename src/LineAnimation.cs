/*
 * Plays a flipbook on the attached RawImage by stepping through AnimationPath while
 * IsPlayAnimation is set. Steps are timed with realtimeSinceStartup, so they ignore time scale,
 * and come at most once per 0.01 seconds.
 */
using UnityEngine;

public class LineAnimation : MonoBehaviour {

    public bool IsPlayAnimation = false;
    public UnityEngine.Texture[] AnimationPath ;
    float nextTime = 0;
    float delayTime = 0.01f;
    private int index = 0;
    UnityEngine.UI.RawImage curTexture = null ;

    // Use this for initialization
    void Start ()
    {
        curTexture = this.gameObject.GetComponent<UnityEngine.UI.RawImage>();
    }
    void LateUpdate()
    {
        if(!IsPlayAnimation)
        {
            return ;
        }

        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + delayTime;

            if(AnimationPath != null && AnimationPath.Length>0)
            {
                if(index < AnimationPath.Length)
                {
                    if (curTexture != null)
                        curTexture.texture = AnimationPath[index];

                    index++;
                }else{
                    index = 0;
                }
            }
        }
    }

}
