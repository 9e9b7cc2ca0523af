/*
 * Holds one reward widget's texture, frame and resource sprite.
 */
using UnityEngine;

public class QuestRewardItem : MonoBehaviour {

    public UITexture TextureObj;

    public GameObject Kuang;

    public UISprite ResSprite;
}
