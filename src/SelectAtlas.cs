/*
 * On Awake, Start and every frame, gathers the child UISprites and logs the object name of each
 * one whose atlas is named "LoginAtlas".
 */
using UnityEngine;

public class SelectAtlas : ComponentBase
{
    UISprite[] _UISpriteList;
	void Awake()
	{
        Test();
	}
    void Start()
    {
        Test();
    }
	void Update()
	{
        Test();
	}

    void Test()
    {
        _UISpriteList = GetComponentsInChild<UISprite>(gameObject);
        if (_UISpriteList == null)
            return;
        for (int i = 0; i < _UISpriteList.Length; i++)
        {
            if (_UISpriteList[i].atlas != null && _UISpriteList[i].atlas.name == "LoginAtlas")
                GameDebug.Log("-----------UIWidgetList.name = " + _UISpriteList[i].gameObject.name + "    atlas name = " + _UISpriteList[i].atlas.name);
        }
    }
}
