/*
 * Makes this object trail Target at a fraction of its motion. Start copies Target's world
 * position. After that, each frame adds Target's local x and y change since the previous frame,
 * times SpeedX and SpeedY, to this object's local position. Z is left as Start set it.
 */
using UnityEngine;

public class WorldWaterMove : MonoBehaviour
{

    public GameObject Target;
    Vector3 LastPosition;
    Vector3 CurrentPosition;
    Vector3 MoveVector3;
    float MoveX, MoveY;
    public float SpeedX, SpeedY;

    void Awake()
    {
        // Awake overrides any inspector values with 0.8. For example, a 10-unit step of Target
        // moves this object 8 units.
        SpeedX = 0.8f;
        SpeedY = 0.8f;
    }

    void Start()
    {
        gameObject.transform.position = Target.transform.position;
        LastPosition = Target.transform.localPosition;
        CurrentPosition = Target.transform.localPosition;
    }

    void Update()
    {
        if (Target != null)
        {
            ifMove();
        }
    }

    private void ifMove()
    {
        LastPosition = CurrentPosition;
        CurrentPosition = Target.transform.localPosition;
        if (LastPosition != CurrentPosition)
        {
            MoveX = (CurrentPosition.x - LastPosition.x) * SpeedX;
            MoveY = (CurrentPosition.y - LastPosition.y) * SpeedY;
            MoveVector3 = new Vector3(MoveX, MoveY, 0);
            gameObject.transform.localPosition += MoveVector3;
        }
    }
}
