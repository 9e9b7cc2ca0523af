/*
 * Sets up a building's particle effects from a type code. Init first places and rotates the
 * BuildParticleObj root from comma-separated strings. It then switches every effect child off
 * through resetBuildParticle, and finally switches on at most one effect chosen by worldbuildType
 * and applies a uniform scale. Position and rotation strings that are empty, "0" or "-1" reset to
 * zero, while other strings need exactly three numbers. A scale of 0 or -1 keeps the root's
 * current scale, so a scale from an earlier Init carries over.
 */
using UnityEngine;

public class WorldWaterEffect : MonoBehaviour
{
    public GameObject BuildParticleObj;
    public GameObject BuildParticleYuan;
    public GameObject BuildParticleFang;
    public GameObject BuildParticle1;
    public GameObject BuildParticle2;
    public GameObject BuildParticle3;
    public GameObject BuildParticle4;
    public GameObject BuildParticle5;
    public GameObject BuildParticle6;
    public GameObject BuildParticlePirate;  //海盗岛屿特效
    public GameObject OtherParticle;        //堡垒远古    圣地
    private int curBuildType;
    /// <summary>
    /// With all defaults, Init() zeroes the root position and rotation and hides every effect. It
    /// shows none, because type 0 matches no branch.
    /// </summary>
    public void Init(float scale = 0, int worldbuildType = 0, int buildlevel = 0, string positon = "", string rotation = "")
    {
        curBuildType = worldbuildType;

        // A string other than empty, "0" or "-1" must split into exactly three parts. For example,
        // "1,2.5,0" gives (1, 2.5, 0), while "1,2" leaves the position untouched. A part that
        // float.Parse cannot read throws.
        if (string.IsNullOrEmpty(positon) || positon == "0" || positon == "-1")
        {
            BuildParticleObj.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            string[] positionLst = positon.Split(',');
            if (positionLst.Length == 3)
            {
                BuildParticleObj.transform.localPosition = new Vector3(float.Parse(positionLst[0]), float.Parse(positionLst[1]), float.Parse(positionLst[2]));
            }
        }
        if (string.IsNullOrEmpty(rotation) || rotation == "0" || rotation == "-1")
        {
            BuildParticleObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            // Same rules as the position string, applied to the local Euler angles in degrees.
            string[] rotationLst = rotation.Split(',');
            if (rotationLst.Length == 3)
            {
                BuildParticleObj.transform.localEulerAngles = new Vector3(float.Parse(rotationLst[0]), float.Parse(rotationLst[1]), float.Parse(rotationLst[2]));
            }
        }
        // Clearing every effect first means reusing this component for another type leaves only
        // the new type's effect visible.
        resetBuildParticle(false);

        // Types 18 and 20 to 25 pass this test but match no inner branch, so they end with no effect and
        // no scale change.
        if (worldbuildType == 5 || (worldbuildType >= 12 && worldbuildType <= 25 && worldbuildType != 19)) //怪兽
        {
            // Type 5 uses BuildParticleYuan, the same effect as the resource types below. Types 12
            // to 17 map in order to BuildParticle1 through BuildParticle6.
            if (worldbuildType == 5)
            {
                BuildParticleYuan.gameObject.SetActive(true);
                // For example, a scale of 1.5 sets the root to (1.5, 1.5, 1.5), while 0 or -1
                // leaves it as it was.
                if (scale != -1 && scale != 0)
                {
                    BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            
            }
            else if(worldbuildType == 12)
            {
                BuildParticle1.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else if (worldbuildType == 13)
            {
                BuildParticle2.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else if (worldbuildType == 14)
            {
                BuildParticle3.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else if (worldbuildType == 15)
            {
                BuildParticle4.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else if (worldbuildType == 16)
            {
                BuildParticle5.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
            else if (worldbuildType == 17)
            {
                BuildParticle6.gameObject.SetActive(true);
                if (scale != -1 && scale != 0)
                {
                     BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
                }
            }
        }
        else if (worldbuildType == 7 || worldbuildType == 8 || worldbuildType == 9 || worldbuildType == 19)//资源岛nickel
        {
            // Type 19 is excluded from the first test, so it is handled here with 7 to 9 and shows
            // BuildParticleYuan.
            BuildParticleYuan.gameObject.SetActive(true);
            if (scale != -1 && scale != 0)
            {
                BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else if (worldbuildType == 11)             //海盗岛屿
        {
            // Type 11 shows BuildParticlePirate. The scale below is applied whether or not that
            // reference is set.
            if (BuildParticlePirate != null && !BuildParticlePirate.activeSelf)
            {
                BuildParticlePirate.gameObject.SetActive(true);
            }
            if (scale != -1 && scale != 0)
            {
                BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else if (worldbuildType == 100 || worldbuildType == 101)             //远古堡垒
        {
            // Types 100 and 101 share BuildParticleFang.
            if (BuildParticleFang != null && !BuildParticleFang.activeSelf)
            {
                BuildParticleFang.gameObject.SetActive(true);
            }
            if (scale != -1 && scale != 0)
            {
                BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
        else if (worldbuildType == 999 || worldbuildType>=69&&worldbuildType<=72)           //世界事件占领图标
        {
            // Type 999 and types 69 to 72 share OtherParticle. Any type not matched by one of
            // these branches, for example 1 to 4, 6, 10 or 26 to 68, keeps all effects off and the
            // scale unchanged.
            if (OtherParticle != null && !OtherParticle.activeSelf)
            {
                OtherParticle.gameObject.SetActive(true);
            }
            if (scale != -1 && scale != 0)
            {
                BuildParticleObj.transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }

    /// <summary>
    /// Drives all ten effect objects to the same active state. SetActive is called only where the
    /// state differs. None of the references is null-checked here, so each must be assigned for
    /// Init to get past this call.
    /// </summary>
    private void resetBuildParticle(bool isActive)
    {
        if (BuildParticleYuan.gameObject.activeSelf != isActive)
        {
            BuildParticleYuan.gameObject.SetActive(isActive);
        }

        if (BuildParticleFang.gameObject.activeSelf != isActive)
        {
            BuildParticleFang.gameObject.SetActive(isActive);
        }

        if (BuildParticle1.gameObject.activeSelf != isActive)
        {
            BuildParticle1.gameObject.SetActive(isActive);
        }
        if (BuildParticle2.gameObject.activeSelf != isActive)
        {
            BuildParticle2.gameObject.SetActive(isActive);
        }
        if (BuildParticle3.gameObject.activeSelf != isActive)
        {
            BuildParticle3.gameObject.SetActive(isActive);
        }
        if (BuildParticle4.gameObject.activeSelf != isActive)
        {
            BuildParticle4.gameObject.SetActive(isActive);
        }
        if (BuildParticle5.gameObject.activeSelf != isActive)
        {
            BuildParticle5.gameObject.SetActive(isActive);
        }
        if (BuildParticle6.gameObject.activeSelf != isActive)
        {
            BuildParticle6.gameObject.SetActive(isActive);
        }
        
        if (BuildParticlePirate.gameObject.activeSelf != isActive)
        {
            BuildParticlePirate.gameObject.SetActive(isActive);
        }
        if (OtherParticle.gameObject.activeSelf != isActive)
        {
            OtherParticle.gameObject.SetActive(isActive);
        }
    }

    public void Play()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
    }

    public void Stop()
    {
    }
}
