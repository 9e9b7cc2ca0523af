/*
 * Drifts a cloud sprite and its shadow across a camera's view, and places it again just outside
 * the visible area once it has drifted far enough. Frames alternate through CountDown. One frame
 * reads the viewport position, respawns the cloud if needed and shows or hides both sprites. The
 * next frame moves the cloud by Speed. AddCloud picks a sprite, a size and a spawn point from
 * RandromPos; it runs once in Start and again on each respawn. InitCloudItem must supply the
 * camera before Start, because AddCloud converts viewport points with it.
 */
using UnityEngine;

public class CloudItemUI : MonoBehaviour 
{
    const float ScaleMin = 0.45f ;
    const float ScaleRange = 0.36f ;
    const float AddPositionRange = 1.3f ;

    /// <summary>
    /// Local-space step applied every second frame, moving the cloud left and down; it is static,
    /// so every cloud shares it.
    /// </summary>
    static Vector3 Speed = new Vector3(-0.2f,-0.1f,0f) ;
    public UISprite CloudTexture ;
    public UISprite ShadowTexture ;
    bool Move = false ;
    Vector3 CamV2 ;
    float PositionX ; 
    float PositionY ;
    Camera Cam ;
    const string address = "TY-yun_0";
    int CountDown = 0 ;
    float Scale = 0f;

    /// <summary>
    /// Viewport band (-0.2, 1.2) on both axes inside which the sprites are shown.
    /// </summary>
    const float ShowRange1 = -0.2f ;
    const float ShowRange2 = 1.2f ;

    public void InitCloudItem(Camera cam)
    {
        Cam = cam ;
    }

    Transform _Trans ;
    void Start () 
    {
        _Trans = gameObject.transform;
        // Static and shared by all clouds; it must be set before AddCloud because RandromPos reads
        // it.
        _InitPosMaxRadius = 0.099999905f;

        AddCloud() ;
        Move = true ;
	}
	
	// Update is called once per frame
	void Update () {
        // Reads the grandparent's scale, so the cloud must sit two levels below another transform.
        if (_Trans.parent.parent.localScale.x != Scale)
        {
            Scale = _Trans.parent.parent.localScale.x;
        }

        if (CountDown > 0){
            CountDown-- ;
        }else{
            CountDown = 1 ;
            CamV2 = Cam.WorldToViewportPoint(_Trans.position);
            PositionX = CamV2.x ;
            PositionY = CamV2.y ;
            // Respawns once x or y is more than 1.3 viewport units from the centre, that is below
            // -0.8 or above 1.8.
            if(Mathf.Abs(0.5f-PositionX)>AddPositionRange || Mathf.Abs(0.5f-PositionY)>AddPositionRange ){
                AddCloud() ;    
                return ;
            }
            
            if(PositionX < ShowRange2 && PositionX > ShowRange1 && PositionY < ShowRange2 && PositionY>ShowRange1){
                CloudTexture.enabled = true ;
                ShadowTexture.enabled = true ;
            }
            else{
                CloudTexture.enabled = false ;
                ShadowTexture.enabled = false ;
            }       
        }

        if(CountDown == 0 && Move){
            _Trans.localPosition += Speed;
        }
	}
    void AddCloud()
    {
        // Gives sprite numbers 1 to 5 for any Random.value below 1; the number is appended to the
        // name prefix.
        int Sprite = (int)(Random.value*5)+1;
        // Uniform scale between 0.45 and 0.81.
        float _Scale = ( Random.value)*ScaleRange+ScaleMin ;
        RandromPos(out PositionX,out PositionY);
        _Trans.position = Cam.ViewportToWorldPoint(new Vector3(PositionX,PositionY,0));
        // Local depth is forced to 100 after the viewport point, taken at z 0, is converted.
        _Trans.localPosition = new Vector3(_Trans.localPosition.x,_Trans.localPosition.y,100);
        CloudTexture.spriteName = address+Sprite;
        // Both sprites are sized to twice their atlas dimensions.
        CloudTexture.height = CloudTexture.GetAtlasSprite().height*2 ;
        CloudTexture.width = CloudTexture.GetAtlasSprite().width*2 ;
        ShadowTexture.spriteName = address+Sprite;
        ShadowTexture.height = ShadowTexture.GetAtlasSprite().height*2 ;
        ShadowTexture.width = ShadowTexture.GetAtlasSprite().width*2 ;
        _Trans.localScale = new Vector3(_Scale,_Scale,_Scale);
    }

    static float _InitPosMaxRadius;
    void RandromPos(out float posx,out float posy)
    {
        // The int Random.Range excludes 101, so rnPos runs from -100 to 100 and takes the positive
        // branch in 100 of 201 cases.
        int rnPos = Random.Range(-100, 101);
        // With radius 0.0999999 the x offset is about 0.05 to 0.11. That puts x at about 1.25 to
        // 1.31 or -0.25 to -0.31: outside the show band but inside the 1.3 respawn limit (1.28 is
        // 0.78 from the centre).
        posx = Random.Range(_InitPosMaxRadius * 50, _InitPosMaxRadius * 100+1)/100;
        if (rnPos > 0)
        {
            posx = posx + ShowRange2;
        }
        else
        {
            posx = ShowRange1 - posx;
        }

        rnPos = Random.Range(-100, 101);
        // The offset is about 0.02 to 0.11. The upper case lands above the band at 1.22 to 1.31.
        // The lower case adds to -0.2, giving about -0.18 to -0.09, just inside the band.
        posy = Random.Range(_InitPosMaxRadius * 20, _InitPosMaxRadius * 100 + 1) / 100;
        if (rnPos > 0)
        {
            posy = ShowRange2 + posy;
        }
        else
        {
            posy = ShowRange1 + posy;
        }

    }
}
