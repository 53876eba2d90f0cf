/*
 * Public methods set speeds on ETCJoystick components and control flight. Trigger contacts track
 * where the object is. Entering a "flycube" trigger sets DogONEarth, and an "earth" trigger adds
 * heavy drag. A right-stick press starts flight by turning off gravity and showing both fire
 * particles. Its release ends flight only while DogONEarth is true. A left-stick press sets the
 * vertical axis speed to 15 when flying away from flycube, or 5 with the running animation when
 * grounded.
 */
using UnityEngine;

public class ETDogControll : MonoBehaviour
{
    public Animator anim;
    public GameObject JoyStick;
    public GameObject JoyStickRight;
    public Rigidbody rb;
    public bool FlyDog;
    public bool DogONEarth;
    public GameObject LeftFireParticle;
    public GameObject RightFireParticle;


    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        FlyDog = false;
        DogONEarth = false;
        // Both particles start hidden and are shown only by JoyStickPressedRight.
        LeftFireParticle.SetActive(false);
        RightFireParticle.SetActive(false);



    }

    // Update is called once per frame
    void Update()
    {
        

    }

    public void JoyStickPressedLeft()
    {
        // When FlyDog and DogONEarth are both true or both false, neither branch runs, and the
        // axis speed keeps its previous value.
        if(FlyDog == true && DogONEarth == false)
        {
            anim.SetBool("isrunning", false);
             JoyStick.GetComponent<ETCJoystick>().axisY.speed = 15.0f;
        } 
        else if (FlyDog == false && DogONEarth == true)
        {
            anim.SetBool("isrunning", true);
            JoyStick.GetComponent<ETCJoystick>().axisY.speed = 5.0f;
        }
    }

    public void JoyStickPresLeftEnd()
    {

            anim.SetBool("isrunning", false);
        
        
    }

    public void JoyStickPressedRight()
    {
        JoyStickRight.GetComponent<ETCJoystick>().axisY.speed = 15.0f;
        anim.SetBool("isrunning", false);

        rb.useGravity = false;
        FlyDog = true;
        LeftFireParticle.SetActive(true);
        RightFireParticle.SetActive(true);

    }

    public void JoyStickPressedRightEnd()
    {
        // Releasing outside a flycube trigger leaves gravity off, FlyDog true and the particles
        // showing until a release happens while DogONEarth is true.
        if (DogONEarth)
        {
            JoyStickRight.GetComponent<ETCJoystick>().axisY.speed = 0.0f;
            anim.SetBool("isrunning", false);

            rb.useGravity = true;
            FlyDog = false;
            LeftFireParticle.SetActive(false);
            RightFireParticle.SetActive(false);

        }

    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "flycube")
        {

            DogONEarth = true;
            print("walk Animation play");
        }

        if(col.gameObject.tag == "earth")
        {
            // A drag of 100 damps the rigidbody's velocity while inside an earth trigger;
            // OnTriggerExit resets it to 0.
            rb.drag = 100;
        }

    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "flycube")
        {
            DogONEarth = false;
            print("Idle Animation play");
        }

        if (col.gameObject.tag == "earth")
        {
            rb.drag = 0;
        }
    }

}
