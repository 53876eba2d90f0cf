/*
 * Moves and turns the object each frame from the Vertical and Horizontal input axes, scaled by
 * speed, rotationSpeed and frame time. Holding L lifts it and switches off gravity, and the fly
 * flag records this for the rest of the frame. The "isrunning" animator bool is set several times
 * per frame, and the last call wins: it ends true only when the object is not flying and is moving
 * or A or D is held.
 */
using UnityEngine;

public class DogController : MonoBehaviour
{
    public Animator anim;
    public GameObject mainCam;
    public GameObject ControlFreak;
    public GameObject humainragdoll;
    public GameObject map;
    public GameObject NGHICAM;

    public float speed = 10.0f;
    public float rotationSpeed = 100.0f;

    public Rigidbody rb;

    private bool fly;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        fly = false;
        
    }

    // Update is called once per frame
    void Update()
    {
        // Axis values run from -1 to 1, so at speed 10 and 60 fps, full forward gives 10 × (1/60)
        // ≈ 0.167 units per frame.
        float translation = Input.GetAxis("Vertical") * speed;
        float rotation = Input.GetAxis("Horizontal") * rotationSpeed;
        translation *= Time.deltaTime;
        rotation *= Time.deltaTime;
        transform.Translate(0, 0, translation);
        transform.Rotate(0, rotation, 0);



        if (Input.GetKey(KeyCode.L))
        {
            
            
            anim.SetBool("isrunning", false);
            // This lift is not scaled by deltaTime, so the climb rate depends on frame rate: at 60
            // fps, 0.3 units a frame is 18 units a second.
            transform.Translate(0, 0.3f, 0);
            rb.useGravity = false;
            fly = true;
        } else
        {
            anim.SetBool("isrunning", false);
            rb.useGravity = true;
            fly = false;
        }

        if (translation != 0)
        {
            if (!fly)
            {
                anim.SetBool("isrunning", true);
            } else
            {
                anim.SetBool("isrunning", false);
            }
                
        } else
        {
            anim.SetBool("isrunning", false);
        }

        // A and D set running even when translation is zero, unless flying.
        if (Input.GetKey(KeyCode.A))
        {
            if (!fly)
            {
                anim.SetBool("isrunning", true);
            }
            else
            {
                anim.SetBool("isrunning", false);
            }
            
        }

        if (Input.GetKey(KeyCode.D))
        {
            if (!fly)
            {
                anim.SetBool("isrunning", true);
            }
            else
            {
                anim.SetBool("isrunning", false);
            }
        }

    }



}
