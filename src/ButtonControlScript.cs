/*
 * Turns on-screen button presses into driving input and animates the dashboard gauges. Pedal
 * handlers write the shared "Vertical" or "Jump" axis of CrossPlatformInputManager, and steering
 * handlers write GameConstants.steering. Each handler shrinks its button while it is pressed and
 * restores its size on release. FixedUpdate reads the accelerate flag that those handlers set to
 * move the speed and rpm needles. OnEnable resets the shared flags and axes before play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityStandardAssets.CrossPlatformInput;

public class ButtonControlScript : MonoBehaviour
{
    bool AccelInput = false;
    public GameObject Hup, HDown;
    public bool Test_Mode;
    public int test_;
    string _Score;
    public float Total_GameTime = 0.0f;
    public Text Ranktext;
    public bool cam = false;

    public GameObject[] backlights;

    private bool flagaccelrate;
    private bool flagbrake;
    private int car;

    /// <summary>
    /// Clears the static GameConstants flags and the input axes, so a pedal still held when a
    /// previous run ended does not carry over.
    /// </summary>
    private void OnEnable()
    {
        car = PlayerPrefs.GetInt("Selected_Truck");
        GameConstants.GameIsOver = false;
        GameConstants.GameFail = false;
        AccelInput = false;
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Jump", 0);
        GameConstants.SloMo_Time = 1;
        Total_GameTime = GameConstants.GameTime;
        Ranktext.text = "" + PlayerPrefs.GetInt("UnlockedLevels");
        // A stored control mode above 1 sets AccelInput; 0 or 1 leave it false.
        if (PlayerPrefs.GetInt("_Control") > 1)
        {
            AccelInput = true;

        }
    }


    private void FixedUpdate()
    {
        // While accelerating, both needles turn toward lower z angles until the speed needle is
        // below 88 degrees; with a 0.02 s step the speed needle moves 0.3 degrees per step. When
        // released, each needle climbs back to its bound of 310 or 305 degrees, faster than it
        // fell.
        if (flagaccelrate)
        {
            float speedAngle = GameObject.Find("meter-pin").transform.eulerAngles.z;

            if (speedAngle >= 88)
            {

                print(speedAngle);
                GameObject.Find("meter-pin").transform.Rotate(Vector3.back * Time.deltaTime * 15);
                GameObject.Find("rpmpin").transform.Rotate(Vector3.back * Time.deltaTime * 8);


            }

        }
        else
        {
            float speedAngle = GameObject.Find("meter-pin").transform.eulerAngles.z;
            float rpmAngle = GameObject.Find("rpmpin").transform.eulerAngles.z;
            if (speedAngle < 310)
            {
                GameObject.Find("meter-pin").transform.Rotate(Vector3.forward * Time.deltaTime * 60);
            }
            if (rpmAngle < 305)
            {
                GameObject.Find("rpmpin").transform.Rotate(Vector3.forward * Time.deltaTime * 70);
            }
        }

    }
    void meter()
    {

    }
    public void AccelDown()
    {

        CrossPlatformInputManager.SetAxis("Vertical", 1);
        flagaccelrate = true;
        GameObject mybutton = GameObject.Find("Accelerate");
        // The z scale comes from this component's own transform, not from the button.
        mybutton.transform.localScale = new Vector3(0.8f, 0.8f, this.transform.localScale.z);

    }
    public void AccedUp()
    {


        CrossPlatformInputManager.SetAxis("Vertical", 0);
        flagaccelrate = false;
        GameObject mybutton = GameObject.Find("Accelerate");
        mybutton.transform.localScale = new Vector3(1, 1, this.transform.localScale.z);

    }
    public void BrakeUp()
    {


        CrossPlatformInputManager.SetAxis("Vertical", 0);
        flagbrake = false;
        // backlights is indexed by the selected truck, so it needs an entry for every selectable
        // index.
        backlights[car].SetActive(false);
        GameObject mybutton = GameObject.Find("Brake");
        mybutton.transform.localScale = new Vector3(1f, 1f, this.transform.localScale.z);

    }
    public void BrakeDown()
    {


        CrossPlatformInputManager.SetAxis("Vertical", -1);
        flagbrake = true;
        backlights[car].SetActive(true);
        GameObject mybutton = GameObject.Find("Brake");
        mybutton.transform.localScale = new Vector3(0.8f, 0.8f, this.transform.localScale.z);

    }
    public void HandBrakeUp()
    {


        // Releasing the hand brake also zeroes Vertical, which cancels any pedal still held.
        CrossPlatformInputManager.SetAxis("Jump", 0);
        CrossPlatformInputManager.SetAxis("Vertical", 0);

    }
    public void HandBrakeDown()
    {

        CrossPlatformInputManager.SetAxis("Jump", 1);


    }

    public void RightButton_Down()
    {
        GameConstants.steering = 1;
        GameObject mybutton = GameObject.Find("Right");
        // Steering buttons use a larger scale than the pedals: 1.8 when pressed and 2 when
        // released.
        mybutton.transform.localScale = new Vector3(1.8f, 1.8f, this.transform.localScale.z);

    }
    public void LeftButton_Down()
    {
        GameConstants.steering = -1;
        GameObject mybutton = GameObject.Find("Left");
        mybutton.transform.localScale = new Vector3(1.8f, 1.8f, this.transform.localScale.z);
    }
    public void LeftButton_Up()
    {
        GameConstants.steering = 0;
        GameObject mybutton = GameObject.Find("Left");
        mybutton.transform.localScale = new Vector3(2f, 2f, this.transform.localScale.z);

    }
    public void RightButton_Up()
    {
        GameConstants.steering = 0;
        GameObject mybutton = GameObject.Find("Right");
        mybutton.transform.localScale = new Vector3(2f, 2f, this.transform.localScale.z);

    }
    public void Camera()
    {


    }
    public void CamUp()
    {
        cam = false;
        GameConstants.cam = false;

    }
    public void CamDown()
    {
        // Sets the shared camera flag only when it is clear; CamUp clears both copies.
        if (!GameConstants.cam)
        {
            cam = true;
            GameConstants.cam = cam;
        }
    }
    void OnDestroy()
    {
        // Time.timeScale is global, so it is put back to normal speed when this object goes away.
        Time.timeScale = 1;

    }
}
