/*
 * Shows a creature picked at random from a table. It fades in, holds, fades out, then another
 * creature is picked, and all the while it drifts along a heading taken from the table. CountDown
 * is reduced by RealTime.deltaTime and selects the phase; the fades are carried in the alpha of
 * the material's _Color. AddAnimation loads the texture, sizes the child mesh and sets timing,
 * heading and speed. Start calls it and then replaces CountDown with a randomized first wait.
 * Every second frame the viewport position is checked, and a creature that has strayed too far is
 * moved back near an edge.
 */
using UnityEngine;

public class SeaUnderWaterAnimals : MonoBehaviour {
    public GameObject child;
    Vector3 Speed;
    bool Move = false ;
    bool TweenShow = false;
    bool TweenHide = false;
    Vector3 CamV2 ;
    float PositionX ; 
    float PositionY ;
    Camera Cam ;
    float CountDown = 0 ;
    int tweentime;

    Material Mat;

    Texture Tx2d;
    int ShowTime;
    int Direction;
    int Angle;
    float speed;
    int Cycle;

    void Awake()
    {    
        // This material holds both the texture and the fade colour; GetComponentInChildren also
        // finds a renderer on this object itself.
        Mat = gameObject.GetComponentInChildren<MeshRenderer>().material;
    }

    public void InitSeaUnderWaterAnimals(Camera cam)
    {
        Cam = cam ;
    }

    bool RefreshPosition=false;

	// Use this for initialization
	void Start () 
    {
        AddAnimation() ;
        Move = true ;
        // Fade length, set after AddAnimation, which does not read it.
        tweentime = 10;
        // The first wait is ShowTime plus both fades plus up to one random Cycle, so each instance
        // starts its fade-in at a different moment.
        CountDown = ShowTime+tweentime*2+(int)(Random.value*Cycle);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            // With ShowTime S and a fade length of 10, CountDown in (S+10, S+20] fades in, (10,
            // S+10] holds and (0, 10] fades out; above S+20 the flags keep their last values.
            if (CountDown <= ShowTime + tweentime + tweentime && CountDown > ShowTime + tweentime)
            {
                TweenShow = true;
                TweenHide = false;
            }
            else if (CountDown <= ShowTime + tweentime && CountDown > tweentime)
            {
                TweenShow = false;
                TweenHide = false;
            }
            else if (CountDown <= tweentime)
            {
                TweenShow = false;
                TweenHide = true;
            }
        }
        else
        {
            TweenShow = false;
            TweenHide = false;
            // At zero the creature is hidden and replaced. AddAnimation resets CountDown to Cycle,
            // so when Cycle exceeds S+20 it stays hidden for the difference.
            gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;

            AddAnimation();
        }

        if (TweenShow || TweenHide)
        {
            if (TweenShow)
            {
                
                // The renderer is switched back on only inside the fade-in window.
                if(!gameObject.GetComponentInChildren<MeshRenderer>().enabled)
                    gameObject.GetComponentInChildren<MeshRenderer>().enabled = true;
              // Alpha rises from 0 to 1 across the fade-in; with S 30 and CountDown 45 it is
              // (50-45)/10 = 0.5.
              Color color = new Color(1, 1, 1, (ShowTime + tweentime + tweentime - CountDown) / tweentime);

                Mat.SetColor("_Color", color);
            }
            else
            {
                // Alpha falls from 1 to 0 as CountDown goes from 10 to 0.
                Color color = new Color(1, 1, 1, CountDown / tweentime);
                Mat.SetColor("_Color", color);
            }
        }
        
        if (Move)
        {
            gameObject.transform.localPosition += Speed;
        }
        // Toggling this flag makes the viewport check run every second frame.
        RefreshPosition = !RefreshPosition;
        if(RefreshPosition)
        {
            CamV2 = Cam.WorldToViewportPoint(gameObject.transform.position);
            PositionX = CamV2.x;
            PositionY = CamV2.y;

            // Outside [-0.5, 1.5] on either axis the creature moves to a new point past an edge.
            // Draws below 0.5 become -0.6 to -0.1 and the rest 1.1 to 1.6, so a value above 1.5 is
            // caught again two frames later.
            if (PositionX < -0.5 || PositionX > 1.5 || PositionY < -0.5 || PositionY > 1.5)
            {
                PositionX = Random.value;
                if (PositionX < 0.5)
                    PositionX -= 0.6f;
                else
                    PositionX += 0.6f;

                PositionY = Random.value;
                if (PositionY < 0.5)
                    PositionY -= 0.6f;
                else
                    PositionY += 0.6f;

                gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX, PositionY, 0));
                // Local depth is fixed at 680 after conversion.
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 680f);

            }
        }

	}
    void AddAnimation()
    {
        // Picks table id 1 to 4 for any Random.value below 1.
        int ResId = (int)(Random.value*4)+1;
        string resPath = ExlField_SeaAnimal.GetResByID(ResId);
        Tx2d = GameAssetCache.LoadTexture(resPath,true);
        Mat.mainTexture = Tx2d;

        // The child mesh is scaled on x and z by texture size over 20, so a 200×100 texture gives
        // (10, 1, 5).
        child.transform.localScale = new Vector3(Tx2d.width/20f,1,Tx2d.height/20f);

        int mintime = ExlField_SeaAnimal.GetMiniTimeByID(ResId);
        int maxTime = ExlField_SeaAnimal.GetMaxTimeByID(ResId);
        // ShowTime falls between the table minimum and maximum, truncated to an integer.
        ShowTime = (int)(Random.value*(maxTime-mintime))+mintime;

       speed = ExlField_SeaAnimal.GetSpeedByID(ResId);

        Cycle = ExlField_SeaAnimal.GetCycleByID(ResId);
        CountDown = Cycle;

        Angle = ExlField_SeaAnimal.GetAngleByID(ResId);
        int dirmin = ExlField_SeaAnimal.GetMiniDirectionByID(ResId);
        int dirmax = ExlField_SeaAnimal.GetMaxDirectionByID(ResId);
        float _direction = Random.value*(dirmax-dirmin)+dirmin;



        // The start point can be anywhere in [-0.5, 1.5] on both axes, including on screen; the
        // renderer stays off until the fade-in.
        PositionX = Random.value *2 -0.5f;
        PositionY = Random.value *2 -0.5f;

        gameObject.transform.position = Cam.ViewportToWorldPoint(new Vector3(PositionX,PositionY,0));
        // Rotation uses the table angle plus the heading, while the velocity below uses the
        // heading alone.
        gameObject.transform.localEulerAngles = new Vector3(0,0,Angle+_direction);


        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,680f);
        // Heading 0 moves straight down by speed per frame, and 90 moves toward +x.
        Speed = new Vector3( (float)Mathf.Sin((_direction) / 180 * Mathf.PI)*speed, -(float)Mathf.Cos((_direction) / 180 * Mathf.PI)*speed,0f);

        gameObject.GetComponentInChildren<MeshRenderer>().enabled = false;

    }

}
