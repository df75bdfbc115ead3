/*
 * While the sun is alive, this spins the object about z at degreesPerSec and swings its x scale
 * between 0 and maxScale; otherwise it hides the sprite.
 */
using UnityEngine;

public class RotationAndScale : MonoBehaviour
{

    SpriteRenderer spriteRenderer;
    public float degreesPerSec = 360F;		// Rotation speed in degrees per second.
    public float maxScale = 5F; 	//set in the editor
    public float speedscaleBlock = 5F; //set in the editor
    public Sun sun;



    void Start()
    {
        sun = GameObject.Find("CircleSun").GetComponent<Sun>();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (sun.alive)
        {

            // At 360 degrees per second and 60 frames per second, each frame adds 6 degrees.
            float step = degreesPerSec * Time.deltaTime;
            float currentAngle = transform.localRotation.eulerAngles.z;
            transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, currentAngle + step));


            spriteRenderer.enabled = true;
            // PingPong makes the x scale rise from 0 to maxScale and fall back; with both set to
            // 5, each way takes one second.
            transform.localScale = new Vector3(Mathf.PingPong(Time.time * speedscaleBlock, maxScale), transform.localScale.y, transform.localScale.z);
        }
        else
        {
            spriteRenderer.enabled = false;
        }

    }
}
