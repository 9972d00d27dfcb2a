using UnityEngine;

public class Rotate : MonoBehaviour
{
    [SerializeField] private float Amount = 0.2f;
    // Update is called once per frame
    void Update()
    {
        // Amount is in degrees per second around the Z axis.
        transform.Rotate(0,0, Amount *  Time.deltaTime);
    }
}
