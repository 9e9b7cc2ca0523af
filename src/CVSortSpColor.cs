/*
 * Tints a set of NGUI widgets and a background texture with a caller-supplied color, skipping null
 * entries.
 */
using UnityEngine;

public class CVSortSpColor : MonoBehaviour {

	public UITexture DiBg;
	public UIWidget[] changeColorObj;
	// Use this for initialization
	void Start () {
	
	}


	public void SetPinColor(Color pinzhiColor){
		if(changeColorObj!=null&&changeColorObj.Length>0){
			for(int i=0;i<changeColorObj.Length;i++){
				if(changeColorObj[i]!=null){
		             // Every entry takes the color; index 8 then gets alpha 81/255, about 0.32,
		             // replacing the color's own alpha.
		             changeColorObj[i].color = pinzhiColor;
						if(i==8)
						      changeColorObj[i].alpha = 81f/255f;
					}
			}
		}
	}
	
	public void SetDiColor(Color pinzhiColor){
		if(DiBg!=null){
            DiBg.color = pinzhiColor;
        }
	}
}
