/*
 * Moves one seagull sprite in a straight line through the camera view, and respawns it outside the
 * visible band with a new random heading once it leaves a wider square. As with the cloud item,
 * Update alternates frames through CountDown. One frame checks the viewport position and either
 * respawns the bird or shows or hides the sprite; the next moves it by Speed. AddCloud derives the
 * heading, sprite, facing and velocity from a single random angle. InitSeaAnimalsItemUI must
 * supply the camera before Start.
 */
using UnityEngine;

public class SeaAnimalsItemUI : MonoBehaviour 
{
    public Vector3 Speed;
    public bool Move = false ;
    Vector3 CamV2 ;
    float PositionX ; 
    float PositionY ;
    Camera Cam ;

    UISprite AnimalTexture ;
    int CountDown = 0 ;
    float Scale = 0f;

    public float ShowPositionRange = 1.5f ;
    float ShowRange1 ;
    float ShowRange2 ;

    void Awake()
    {
        ShowRange1 = -0.2f ;
        ShowRange2 = 1.2f ;

        // Overwritten by AddCloud in Start, which derives the velocity from the heading.
        Speed = new Vector3(-0.1f,-1f,0f) ;
        AnimalTexture = gameObject.GetComponent<UISprite>() ;
    }

    public void InitSeaAnimalsItemUI(Camera cam)
    {
        Cam = cam ;
    }

    // Use this for initialization
	void Start () 
    {
        AddCloud() ;
        Move = true ;
	}
	
	// Update is called once per frame
	void Update () {
        

        if (CountDown > 0){
            CountDown-- ;
        }else{
            CountDown = 1 ;
            CamV2 = Cam.WorldToViewportPoint(gameObject.transform.position);
            PositionX = CamV2.x ;
            PositionY = CamV2.y ;
            // Tests the raw viewport coordinates, so the bird respawns once x or y leaves [-1.5,
            // 1.5]. That is the same square AddCloud samples from, so a fresh spawn does not trip
            // this check straight away.
            if(Mathf.Abs(PositionX)>ShowPositionRange || Mathf.Abs(PositionY)>ShowPositionRange ){
                AddCloud() ;    
                return ;
            }
            
            if(PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY>ShowRange1){
                AnimalTexture.enabled = true ;            }
            else{
                AnimalTexture.enabled = false ;
            }       
        }

        if(CountDown == 0 && Move){
            gameObject.transform.localPosition += Speed;
        }
	}
    void AddCloud()
    {
        // Heading in degrees: 0 moves down the local y axis, 90 toward +x, 180 up.
        float ran = Random.value*360;
        PositionX = Random.value * (ShowPositionRange * 2) - ShowPositionRange;
        PositionY = Random.value * (ShowPositionRange * 2) - ShowPositionRange;
        // Resamples until the point lies outside the show band (-0.2, 1.2). With the default range
        // of 1.5 about 22% of draws fall inside, so retries are few. ShowPositionRange must be
        // well above 0.2, or almost no draw can land outside.
        while (PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY > ShowRange1)
        {
            PositionX = Random.value * (ShowPositionRange * 2) - ShowPositionRange;
            PositionY = Random.value * (ShowPositionRange * 2) - ShowPositionRange;
        }


        gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX,PositionY,0));
       
        // Each sprite covers a 22.5-degree sector centred on a multiple of 22.5, with half-width
        // sectors around 0 and 360. Headings mirrored about 180 share a sprite: 30 and 330 pick
        // the same one, and the x scale below mirrors one side.
        if (ran >= 0.0f && ran <= 11.25f)
        { AnimalTexture.spriteName = "haiou_x";    }
        else if (ran > 11.25f && ran <= 33.75f)
        { AnimalTexture.spriteName = "haiou_zxx"; }
        else if (ran > 33.75f && ran <= 56.25f)
        { AnimalTexture.spriteName = "haiou_zx"; }
        else if (ran > 56.25f && ran <= 78.75f)
        { AnimalTexture.spriteName = "haiou_zzx"; }
        else if (ran > 78.75f && ran <= 101.25f)
        { AnimalTexture.spriteName = "haiou_zz"; }
        else if (ran > 101.25f && ran <= 123.75f)
        { AnimalTexture.spriteName = "haiou_zzs"; }
        else if (ran > 123.75f && ran <= 146.25f)
        { AnimalTexture.spriteName = "haiou_zs"; }
        else if (ran > 146.25f && ran <= 168.75f)
        { AnimalTexture.spriteName = "haiou_zss"; }
        else if (ran > 168.75f && ran <= 191.25f)
        { AnimalTexture.spriteName = "haiou_s"; }
        else if (ran > 191.25f && ran <= 213.75f)
        { AnimalTexture.spriteName = "haiou_zss"; }
        else if (ran > 213.75f && ran <= 236.25f)
        { AnimalTexture.spriteName = "haiou_zs"; }
        else if (ran > 236.25f && ran <= 258.75f)
        { AnimalTexture.spriteName = "haiou_zzs"; }
        else if (ran > 258.75f && ran <= 281.25f)
        { AnimalTexture.spriteName = "haiou_zz"; }
        else if (ran > 281.25f && ran <= 303.75f)
        { AnimalTexture.spriteName = "haiou_zzx"; }
        else if (ran > 303.75f && ran <= 326.25f)
        { AnimalTexture.spriteName = "haiou_zx"; }
        else if (ran > 326.25f && ran <= 348.75f)
        { AnimalTexture.spriteName = "haiou_zxx"; }
        else if (ran > 348.75f && ran <= 360.0f)
        { AnimalTexture.spriteName = "haiou_x"; }


        // Local depth is fixed at 110 after the viewport point is converted.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,110f);
        // Velocity is the sine and negative cosine of the heading per move step, so 90 gives (1,
        // 0) and 180 gives about (0, 1).
        Speed = new Vector3((float)Mathf.Sin((ran) / 180 * Mathf.PI), -(float)Mathf.Cos((ran) / 180 * Mathf.PI),0f);
        AnimalTexture.MakePixelPerfect();
        // Headings up to 180, which move toward +x, get a negative x scale that flips the sprite;
        // the others keep 0.5.
        if(ran<=180f){
            gameObject.transform.localScale = new Vector3(-0.5f,0.5f,0.5f);

        }else{
            gameObject.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        }
        AnimalTexture.color = new Color(255/255f,255/255f,255/255f);
    }

}
