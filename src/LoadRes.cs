/*
 * Shows a progress bar and a coloured marker for a world land resource, and fills the bar from the
 * matching march. InitResLoad picks the mode, colour and sprite by type and stores the data;
 * Update then reads that data each frame.
 */
using UnityEngine;

public class LoadRes : MonoBehaviour 
{
    public UnityEngine.UI.Slider LoadSlider;
    public UnityEngine.UI.Image ForeGround ;
    public UnityEngine.UI.Image texture ;
    WorldLandData myData ;
    bool SendedMsg = true ;

    int thistype;

    void Awake()
    {
        LoadSlider.value = 0;
    }

    public void InitResLoad(int type,WorldLandData data = null)
    {
        thistype = type;
        // Type 0 hides the bar and marks the repair message as already sent, so Update never sends
        // it; any other type shows the bar and arms one send.
        if(type!=0)
        {
            LoadSlider.gameObject.SetActive(true);
            SendedMsg = false ;
            texture.gameObject.SetActive(true);
        }else{
            SendedMsg = true ;
            LoadSlider.gameObject.SetActive(false);
            texture.gameObject.SetActive(true);
        }

        // Only types 1 to 3 change the colour and sprite; other non-zero types keep the current
        // ones.
        if(type==1)
        {
            ForeGround.color = new Color(0f,193f/255,1f,1f) ;
            texture.sprite = GameAssetCache.LoadSprite_UGUI("SJ-biaojilan");
        }
        else if (type==2)
        {
            ForeGround.color = new Color(12f/255,1f,67f/255,1f) ;
            texture.sprite = GameAssetCache.LoadSprite_UGUI("SJ-biaojilv");
        }
        else if (type==3)
        {
            ForeGround.color = new Color(238f/255,0f,0f,1f) ;
            texture.sprite = GameAssetCache.LoadSprite_UGUI("SJ-biaojihong");
        }
        texture.SetNativeSize();
        myData = data;
    }
    
	// Update is called once per frame
    void Update()
    {
        if(myData==null)
        {
            return ;
        }
        if(myData.res==null)
        {
            return ;
        }  
        // Nothing happens unless the resource state is 2.
        if(myData.res.state!=2)
        {
            return ;
        }
        net_pb.PBMarchInfo _march = null ;
        // Type 1 searches the player's own march list; every other type searches the world's
        // cached marches.
        if(thistype == 1)
        {
            _march = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x,myData.res.point.y,5);
        }else{
            _march = World.Instance.GetCachedMarchByIndex(myData.res.point.x,myData.res.point.y,5);
        }

        if(_march!=null)
        {
            //battle
            if (_march.state != 5)
                return;
            // A zero getCount fills the bar. Otherwise the bar shows curTime/targetTime (30 of 120
            // gives 0.25) and keeps its last value once curTime passes targetTime.
            if (_march.getCount == 0)
                LoadSlider.value = 1;
            else if (_march.curTime <=  _march.targetTime)
                LoadSlider.value = (float)_march.curTime / (float)_march.targetTime;
        }else{
            
            // With no march found, the repair request goes out once per InitResLoad, guarded by
            // SendedMsg.
            if (!SendedMsg)
            {
                SendedMsg = true;
                GameSendMsg.C2SRepairRes(myData.res.point.x,myData.res.point.y);
            }
        }
	}
}
