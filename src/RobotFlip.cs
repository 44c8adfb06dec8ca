using UnityEngine;

public class RobotFlip : MonoBehaviour
{

    public bool FLeft = true;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Toggles between normal and Y-mirrored scale. Any other scale on the object is overwritten
    /// with 1.
    /// </summary>
    public void Flip()
    {
        if (FLeft)
        {
            FLeft = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (!FLeft)
        {
            transform.localScale = new Vector3(1f, -1f, 1f);
            FLeft = true;
        }
    }
}
