using UnityEngine;

public class CarRotator : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes speed degrees per second about the local up axis; 90 gives a
        // quarter turn each second.
        this.transform.Rotate(Vector3.up * speed * Time.deltaTime);
    }
}
