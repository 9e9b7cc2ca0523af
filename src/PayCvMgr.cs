/*
 * Unity component whose constructor, Start, InitCv and Update all do nothing.
 */
using UnityEngine;
public class PayCvMgr : MonoBehaviour
{
    public PayCvMgr()
    {

    }

    void Start()
    {

    }

    public void InitCv()
    {
    }

    void Update()
    {

    }

}
