/*
 * Fades a textured mesh in and out by driving its material's _Color alpha with a ping-pong wave,
 * then destroys or hides it once the chosen duration has passed. InitTx has to run before the
 * first Update; otherwise param2 is still 0, the end test passes at once and the default
 * desWhenOver destroys the object.
 */
using UnityEngine;

using UnityEngine;

public class WorldLightEffect : MonoBehaviour {
    bool desWhenOver = true;
    Material mat;
    float t;
    bool disWhenOver;
    float param1;
    float param2;


    void Awake () {
        mat = GetComponent<MeshRenderer>().material;
        t = 0;
	}

    public void InitTx(Texture Tx2d, bool desWhenOver = true, WorldLightEffectSpeed speed = WorldLightEffectSpeed.FAST, bool disWhenOver = false)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        t = 0;
        mat.mainTexture = Tx2d;
        this.desWhenOver = desWhenOver;
        this.disWhenOver = disWhenOver;

        // param1 sets the wave speed and param2 the duration: FAST gives 8×0.25 = 2 wave units,
        // one fade in and out over 0.25 s; BLINK gives 2×3 = 6, three pulses in 3 s; VERY_SLOW
        // gives 0.5, rising only to alpha 0.5.
        if (speed == WorldLightEffectSpeed.FAST)
        {
            param1 = 8;
            param2 = 0.25f;
        }
        else if(speed == WorldLightEffectSpeed.MIDDLE)
        {
            param1 = 4;
            param2 = 0.5f;
        }
        else if (speed == WorldLightEffectSpeed.SLOW)
        {
            param1 = 2;
            param2 = 1f;
        }
        else if (speed == WorldLightEffectSpeed.VERY_SLOW)
        {
            param1 = 1;
            param2 = 0.5f;
        }
        else if (speed == WorldLightEffectSpeed.BLINK)
        {
            param1 = 2;
            param2 = 3f;

        }
        
    }

    void Update()
    {
        t += Time.deltaTime;
        var val = Mathf.PingPong(t * param1, 1);
        var c = new Color(1, 1, 1, val);

        mat.SetColor("_Color", c);

        // With neither flag set, the pulse keeps going past the duration.
        if (t >= param2)
        {
            if (desWhenOver)
            {
                Destroy(gameObject);
            }
            if (disWhenOver)
            {
                gameObject.SetActive(false);
            }
            
        }
    }
}
