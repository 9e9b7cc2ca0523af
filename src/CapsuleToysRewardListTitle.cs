/*
 * Sets the heading label's text, doing nothing when no label is assigned.
 */
using UnityEngine;

public class CapsuleToysRewardListTitle : MonoBehaviour
{
    public UILabel TitleLabel;

    public void Init(string desStr)
    {
        if (TitleLabel != null)
        {
            TitleLabel.text = desStr;
        }
    }
}
