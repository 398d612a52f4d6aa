using UnityEngine;

public class CameraPos : MonoBehaviour
{
    public Transform Target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        // Offsets are applied in local space, so the follow distance holds only while camera and
        // Target share a parent space.
        transform.localPosition = new Vector3(Target.localPosition.x - 0.77f, Target.localPosition.y + 0.8f, Target.localPosition.z - 0.77f);
    }
}
