using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // RotationAmount is degrees per second per axis, e.g. (0, 90, 0) turns a quarter turn each
        // second.
        this.transform.Rotate(RotationAmount * Time.deltaTime);
    }
}
