/*
 * Runs the tuning screen where one car's speed, brakes, handling and damage stats are bought with
 * coins. On enable it waits 0.1 s, then LoadCarTuning copies per-car PlayerPrefsX arrays into
 * fields and draws bars, levels, prices and stat readouts for one car index. All four Updation
 * handlers follow one pattern. Each checks the unlock flag and a click gate, charges the stored
 * price, advances bar, level, stat and price in the cached arrays, writes them back and saves,
 * then plays a three-frame flash. Failing the price check opens a watch-video popup and blocks
 * clicks for 3.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsTunningScript : MonoBehaviour
{
    /// <summary>
    /// Each stat has a current bar and a next bar that previews its width after one more purchase.
    /// Widths are driven through localScale.x.
    /// </summary>
    public Image carspeedbar, carbrakebar, carhandlingbar, cardamagebar, nextcarspeedbar, nextcarbrakebar, nextcarhandlingbar, nextcardamagebar;
    public Text carspeedleveltext, carbrakeleveltext, carhandlingleveltext, cardamageleveltext, carspeedpriceleveltext, carbrakepriceleveltext, carhandlingpriceleveltext,
        cardamagepriceleveltext, carspeedtext, carbraketext, carhandlingtext, cardamagetext, Coinstext;
    /// <summary>
    /// UpdateAnim is moved over the pressed stat, and anim1 to anim3 are shown one after another as
    /// a short flash.
    /// </summary>
    public GameObject UpdateAnim, anim1, anim2, anim3;

    public GameObject Arrow;

    /// <summary>
    /// Index into every per-car array below. It is set once per enable in LoadCarTuning and used by
    /// all upgrade handlers.
    /// </summary>
    private int car;
    /// <summary>
    /// Cached copies of the stored per-car arrays. The handlers change one element and write the
    /// whole array back, so these must be loaded before any handler runs.
    /// </summary>
    private float[] CarSpeedBarArr, CarBrakeBarArr, CarHandlingBarArr, CarDamageBarArr, CarbrakesArr, CarDamageArr, CarForwardSpeedArr, CarReverseSpeedArr, CarTireFrictionArr, CarAntiRollArr;
    private int[] CarSpeedLevelArr, CarBrakeLevelArr, CarHandlingLevelArr, CarDamageLevelArr, CarSpeedLevelPriceArr, CarHandlingLevelPriceArr, CarBrakesLevelPriceArr, CarDamageLevelPriceArr;
    private float CarSpeedBar, CarBrakebar, CarHandlingBar, CarDamageBar;
    /// <summary>
    /// The level and price fields mirror the array element for the current car and are advanced in
    /// step with it.
    /// </summary>
    private int CarSpeedLevel, CarBrakeLevel, CarHandlingLevel, CarDamageLevel, CarSpeedPriceLevel, CarBrakePriceLevel, CarHandlingPriceLevel, CarDamagePriceLevel;
    private int currentearning;
    private int updatereqamount;
    private GameObject speedbutton, handlebutton, damagebutton, brakebutton;
    /// <summary>
    /// Public switch that chooses whether the car index comes from the main menu or from the stored
    /// selection.
    /// </summary>
    public bool flagcheck;
    bool _lock;
    public GameObject watchvideo, BlackBackground;
    /// <summary>
    /// Click gate. It is cleared when the popup opens and restored by SetFlagButtonClick 3.5 s
    /// later, so presses in that window do nothing.
    /// </summary>
    bool flagbuttonclick = true;

    private void OnEnable()
    {
        // LoadCarTuning runs 0.1 s after each enable, so reopening the screen reloads the values
        // for the currently selected car. Until it first runs, the arrays and button references
        // are null.
        Invoke("LoadCarTuning", 0.1f);
    }

    void LoadCarTuning()
    {
        // The car index comes from the menu or from the stored selection; the lock is read for it.
        if (flagcheck)
        {
            car = MainMenuScript.activecar;
        }
        else
        {
            car = PlayerPrefs.GetInt("Selected_Truck");
        }
        _lock = PlayerPrefsX.GetBool("_VehicleLock" + car);
        Debug.Log("Selected car is :- " + car);
        // Each stored array is indexed by car, so it must hold at least car + 1 entries or the
        // read throws IndexOutOfRangeException.
        CarSpeedBarArr = PlayerPrefsX.GetFloatArray("carspeedbar");
        CarSpeedBar = CarSpeedBarArr[car];
        CarBrakeBarArr = PlayerPrefsX.GetFloatArray("carbrakebar");
        CarBrakebar = CarBrakeBarArr[car];
        CarHandlingBarArr = PlayerPrefsX.GetFloatArray("carhandlingbar");
        CarHandlingBar = CarHandlingBarArr[car];
        CarDamageBarArr = PlayerPrefsX.GetFloatArray("cardamagebar");
        CarDamageBar = CarDamageBarArr[car];
        // Only the x scale carries the stat; y and z keep their scene values.
        carspeedbar.transform.localScale = new Vector3(CarSpeedBar, carspeedbar.transform.localScale.y, carspeedbar.transform.localScale.z);
        carbrakebar.transform.localScale = new Vector3(CarBrakebar, carbrakebar.transform.localScale.y, carbrakebar.transform.localScale.z);
        carhandlingbar.transform.localScale = new Vector3(CarHandlingBar, carhandlingbar.transform.localScale.y, carhandlingbar.transform.localScale.z);
        cardamagebar.transform.localScale = new Vector3(CarDamageBar, cardamagebar.transform.localScale.y, cardamagebar.transform.localScale.z);

        // Preview bars show the next step ahead of the current bar, as each purchase adds it.
        nextcarspeedbar.transform.localScale = new Vector3(CarSpeedBar + 0.05f, carspeedbar.transform.localScale.y, carspeedbar.transform.localScale.z);
        nextcarbrakebar.transform.localScale = new Vector3(CarBrakebar + 0.05f, carbrakebar.transform.localScale.y, carbrakebar.transform.localScale.z);
        nextcarhandlingbar.transform.localScale = new Vector3(CarHandlingBar + 0.05f, carhandlingbar.transform.localScale.y, carhandlingbar.transform.localScale.z);
        // The damage preview adds 0.03, matching the smaller step that damage purchases use.
        nextcardamagebar.transform.localScale = new Vector3(CarDamageBar + 0.03f, cardamagebar.transform.localScale.y, cardamagebar.transform.localScale.z);

        CarSpeedLevelArr = PlayerPrefsX.GetIntArray("carspeedlevel");
        CarSpeedLevel = CarSpeedLevelArr[car];
        CarBrakeLevelArr = PlayerPrefsX.GetIntArray("carbrakelevel");
        CarBrakeLevel = CarBrakeLevelArr[car];
        CarHandlingLevelArr = PlayerPrefsX.GetIntArray("carhandlinglevel");
        CarHandlingLevel = CarHandlingLevelArr[car];
        CarDamageLevelArr = PlayerPrefsX.GetIntArray("cardamagelevel");
        CarDamageLevel = CarDamageLevelArr[car];

        carspeedleveltext.text = string.Empty + CarSpeedLevel;
        carbrakeleveltext.text = string.Empty + CarBrakeLevel;
        cardamageleveltext.text = string.Empty + CarDamageLevel;
        carhandlingleveltext.text = string.Empty + CarHandlingLevel;

        CarSpeedLevelPriceArr = PlayerPrefsX.GetIntArray("carspeedlevelprice");
        CarSpeedPriceLevel = CarSpeedLevelPriceArr[car];
        CarBrakesLevelPriceArr = PlayerPrefsX.GetIntArray("carbrakelevelprice");
        CarBrakePriceLevel = CarBrakesLevelPriceArr[car];
        CarDamageLevelPriceArr = PlayerPrefsX.GetIntArray("cardamagelevelprice");
        CarDamagePriceLevel = CarDamageLevelPriceArr[car];
        CarHandlingLevelPriceArr = PlayerPrefsX.GetIntArray("carhandlinglevelprice");
        CarHandlingPriceLevel = CarHandlingLevelPriceArr[car];

        carspeedpriceleveltext.text = string.Empty + CarSpeedPriceLevel;
        carbrakepriceleveltext.text = string.Empty + CarBrakePriceLevel;
        cardamagepriceleveltext.text = string.Empty + CarDamagePriceLevel;
        carhandlingpriceleveltext.text = string.Empty + CarHandlingPriceLevel;

        CarForwardSpeedArr = PlayerPrefsX.GetFloatArray("carforwardspeed");
        // The displayed speed is the stored forward speed plus 50, so a stored 120 shows as 170
        // km/h.
        carspeedtext.text = " " + (CarForwardSpeedArr[car] + 50) + " km/h";
        CarTireFrictionArr = PlayerPrefsX.GetFloatArray("cartirefriction");
        carhandlingtext.text = " " + (CarTireFrictionArr[car]) + " Gs";
        CarDamageArr = PlayerPrefsX.GetFloatArray("cardamage");
        cardamagetext.text = " " + (CarDamageArr[car]) + " U ts";
        CarbrakesArr = PlayerPrefsX.GetFloatArray("carbrake");
        carbraketext.text = " " + (CarbrakesArr[car]) + " N";

        currentearning = PlayerPrefs.GetInt("_Earning");
        Coinstext.text = string.Empty + currentearning;

        // GameObject.Find returns only active objects, so these buttons must be active when this
        // runs. The press and release scaling depends on them.
        speedbutton = GameObject.Find("Speedbutton");
        brakebutton = GameObject.Find("Brakebutton");
        handlebutton = GameObject.Find("Handlingbutton");
        damagebutton = GameObject.Find("Strengthbutton");
    }

    private void Update()
    {

    }

    public void CarSpeedUpdation()
    {
        currentearning = PlayerPrefs.GetInt("_Earning");
        updatereqamount = CarSpeedLevelPriceArr[car];
        // Nothing happens for a locked car or while the popup gate is closed.
        if (_lock && flagbuttonclick)
        {
            // Shrinks the button to 0.83 as press feedback; ButtonUp restores 0.85.
            speedbutton.transform.localScale = new Vector3(0.83f, 0.83f, transform.localScale.z);
            // Prices start from stored values and rise by 500 per purchase, so once a price passes
            // 2500 this test fails and presses open the popup. Example: a price of 1000 and 3000
            // coins leave 2000 coins and a next price of 1500.
            if (updatereqamount <= 2500 && currentearning >= updatereqamount)
            {
                speedbutton.GetComponent<AudioSource>().Play();
                Arrow.SetActive(false);
                // The bar array was loaded once in LoadCarTuning and is updated in place, so
                // repeated presses add up without reloading.
                CarSpeedBar = CarSpeedBarArr[car];
                carspeedbar.transform.localScale = new Vector3(CarSpeedBar + 0.05f, carspeedbar.transform.localScale.y, carspeedbar.transform.localScale.z);
                CarSpeedBarArr[car] = CarSpeedBar + 0.05f;
                nextcarspeedbar.transform.localScale = new Vector3(CarSpeedBarArr[car] + 0.05f, carspeedbar.transform.localScale.y, carspeedbar.transform.localScale.z);
                PlayerPrefsX.SetFloatArray("carspeedbar", CarSpeedBarArr);
                // The level field is advanced first, then copied into the array so the stored
                // value matches the label.
                CarSpeedLevel = CarSpeedLevel + 1;
                carspeedleveltext.text = string.Empty + CarSpeedLevel;
                CarSpeedLevelArr[car] = CarSpeedLevel;
                PlayerPrefsX.SetIntArray("carspeedlevel", CarSpeedLevelArr);

                // Reverse speed is read fresh here because LoadCarTuning never loads it. Each level
                // adds 3 to forward speed and 1 to reverse speed.
                CarReverseSpeedArr = PlayerPrefsX.GetFloatArray("carreversespeed");
                CarForwardSpeedArr[car] = CarForwardSpeedArr[car] + 3;
                CarReverseSpeedArr[car] = CarReverseSpeedArr[car] + 1;
                carspeedtext.text = " " + (CarForwardSpeedArr[car] + 50) + " km/h";
                PlayerPrefsX.SetFloatArray("carforwardspeed", CarForwardSpeedArr);
                PlayerPrefsX.SetFloatArray("carreversespeed", CarReverseSpeedArr);

                // The balance was re-read from PlayerPrefs at the top of the method, so coins
                // changed elsewhere since loading are taken into account.
                PlayerPrefs.SetInt("_Earning", currentearning - updatereqamount);
                Coinstext.text = string.Empty + (currentearning - updatereqamount);

                // The price field and the array element are each raised by 500 separately. They
                // stay equal because both start from the same stored value in LoadCarTuning.
                CarSpeedPriceLevel = CarSpeedPriceLevel + 500;
                carspeedpriceleveltext.text = string.Empty + CarSpeedPriceLevel;
                CarSpeedLevelPriceArr[car] = CarSpeedLevelPriceArr[car] + 500;
                PlayerPrefsX.SetIntArray("carspeedlevelprice", CarSpeedLevelPriceArr);

                

                // One Save after all the Set calls writes the whole purchase at once.
                PlayerPrefs.Save();

                // Moves the flash over this stat before playing it. Each handler uses its own x.
                UpdateAnim.transform.localPosition = new Vector3(-572f, -231f, 0);
                PlayUpdateAnim1();

            }
            else
            {
                // Reached both when coins are short and when the price has passed 2500. It shows
                // the popup, sets the popupclose trigger on its Animator, shows the dark backdrop,
                // and keeps clicks blocked for 3.5 s.
                flagbuttonclick = false;
                watchvideo.SetActive(true);
                watchvideo.GetComponent<Animator>().SetTrigger("popupclose");
                BlackBackground.SetActive(true);
                Invoke("SetFlagButtonClick", 3.5f);
            }

        }

    }

    /// <summary>
    /// Same flow as CarSpeedUpdation, but for the brake stat, with its own price array, a bar step
    /// of 0.05 and its own flash position.
    /// </summary>
    public void CarBrakesUpdation()
    {
        currentearning = PlayerPrefs.GetInt("_Earning");
        updatereqamount = CarBrakesLevelPriceArr[car];
        if (_lock && flagbuttonclick)
        {
            brakebutton.transform.localScale = new Vector3(0.83f, 0.83f, transform.localScale.z);
            if (updatereqamount <= 2500 && currentearning >= updatereqamount)
            {
                brakebutton.GetComponent<AudioSource>().Play();
                Arrow.SetActive(false);
                CarBrakebar = CarBrakeBarArr[car];
                carbrakebar.transform.localScale = new Vector3(CarBrakebar + 0.05f, carbrakebar.transform.localScale.y, carbrakebar.transform.localScale.z);
                CarBrakeBarArr[car] = CarBrakebar + 0.05f;
                nextcarbrakebar.transform.localScale = new Vector3(CarBrakeBarArr[car] + 0.05f, carbrakebar.transform.localScale.y, carbrakebar.transform.localScale.z);
                PlayerPrefsX.SetFloatArray("carbrakebar", CarBrakeBarArr);
                CarBrakeLevel = CarBrakeLevel + 1;
                carbrakeleveltext.text = string.Empty + CarBrakeLevel;
                CarBrakeLevelArr[car] = CarBrakeLevel;
                PlayerPrefsX.SetIntArray("carbrakelevel", CarBrakeLevelArr);
                
                // Each brake level adds 100 to the stored brake value shown in N.
                CarbrakesArr[car] = CarbrakesArr[car] + 100;
                carbraketext.text = " " + (CarbrakesArr[car]) + " N";
                PlayerPrefsX.SetFloatArray("carbrake", CarbrakesArr);

                PlayerPrefs.SetInt("_Earning", currentearning - updatereqamount);
                Coinstext.text = string.Empty + (currentearning - updatereqamount);

                CarBrakePriceLevel = CarBrakePriceLevel + 500;
                carbrakepriceleveltext.text = string.Empty + CarBrakePriceLevel;
                CarBrakesLevelPriceArr[car] = CarBrakesLevelPriceArr[car] + 500;
                PlayerPrefsX.SetIntArray("carbrakelevelprice", CarBrakesLevelPriceArr);

                

                PlayerPrefs.Save();



                UpdateAnim.transform.localPosition = new Vector3(70f, -231f, 0);
                PlayUpdateAnim1();

            }
            else
            {
                flagbuttonclick = false;
                watchvideo.SetActive(true);
                watchvideo.GetComponent<Animator>().SetTrigger("popupclose");
                BlackBackground.SetActive(true);
                Invoke("SetFlagButtonClick", 3.5f);
            }
        }
    }


    public void CarHandlingUpdation()
    {
        currentearning = PlayerPrefs.GetInt("_Earning");
        updatereqamount = CarHandlingLevelPriceArr[car];
        if (_lock && flagbuttonclick)
        {
            handlebutton.transform.localScale = new Vector3(0.83f, 0.83f, transform.localScale.z);
            if (updatereqamount <= 2500 && currentearning >= updatereqamount)
            {
                handlebutton.GetComponent<AudioSource>().Play();
                Arrow.SetActive(false);
                CarHandlingBar = CarHandlingBarArr[car];
                carhandlingbar.transform.localScale = new Vector3(CarHandlingBar + 0.05f, carhandlingbar.transform.localScale.y, carhandlingbar.transform.localScale.z);
                CarHandlingBarArr[car] = CarHandlingBar + 0.05f;
                nextcarhandlingbar.transform.localScale = new Vector3(CarHandlingBarArr[car] + 0.05f, carhandlingbar.transform.localScale.y, carhandlingbar.transform.localScale.z);
                PlayerPrefsX.SetFloatArray("carhandlingbar", CarHandlingBarArr);
                CarHandlingLevel = CarHandlingLevel + 1;
                carhandlingleveltext.text = string.Empty + CarHandlingLevel;
                CarHandlingLevelArr[car] = CarHandlingLevel;
                PlayerPrefsX.SetIntArray("carhandlinglevel", CarHandlingLevelArr);


                // Anti-roll is loaded only here. It and tire friction both rise by 0.02 per level,
                // and only friction is displayed.
                CarAntiRollArr = PlayerPrefsX.GetFloatArray("carantiroll");
                CarTireFrictionArr[car] = CarTireFrictionArr[car] + 0.02f;
                CarAntiRollArr[car] = CarAntiRollArr[car] + 0.02f;
                carhandlingtext.text = " " + (CarTireFrictionArr[car]) + " Gs";
                PlayerPrefsX.SetFloatArray("cartirefriction", CarTireFrictionArr);
                PlayerPrefsX.SetFloatArray("carantiroll", CarAntiRollArr);

                PlayerPrefs.SetInt("_Earning", currentearning - updatereqamount);
                Coinstext.text = string.Empty + (currentearning - updatereqamount);

                CarHandlingPriceLevel = CarHandlingPriceLevel + 500;
                carhandlingpriceleveltext.text = string.Empty + CarHandlingPriceLevel;
                CarHandlingLevelPriceArr[car] = CarHandlingLevelPriceArr[car] + 500;
                PlayerPrefsX.SetIntArray("carhandlinglevelprice", CarHandlingLevelPriceArr);

                

                PlayerPrefs.Save();


                UpdateAnim.transform.localPosition = new Vector3(-257f, -231f, 0);
                PlayUpdateAnim1();

            }
            else
            {
                flagbuttonclick = false;
                watchvideo.SetActive(true);
                watchvideo.GetComponent<Animator>().SetTrigger("popupclose");
                BlackBackground.SetActive(true);
                Invoke("SetFlagButtonClick", 3.5f);
            }
        }
    }

    /// <summary>
    /// Same flow for the damage stat, except that its bars step by 0.03 and its stat value goes
    /// down instead of up.
    /// </summary>
    public void CarDamageUpdation()
    {
        currentearning = PlayerPrefs.GetInt("_Earning");
        updatereqamount = CarDamageLevelPriceArr[car];
        if (_lock && flagbuttonclick)
        {
            damagebutton.transform.localScale = new Vector3(0.83f, 0.83f, transform.localScale.z);
            if (updatereqamount <= 2500 && currentearning >= updatereqamount)
            {
                damagebutton.GetComponent<AudioSource>().Play();
                Arrow.SetActive(false);
                CarDamageBar = CarDamageBarArr[car];
                cardamagebar.transform.localScale = new Vector3(CarDamageBar + 0.03f, cardamagebar.transform.localScale.y, cardamagebar.transform.localScale.z);
                CarDamageBarArr[car] = CarDamageBar + 0.03f;
                nextcardamagebar.transform.localScale = new Vector3(CarDamageBarArr[car] + 0.03f, cardamagebar.transform.localScale.y, cardamagebar.transform.localScale.z);
                PlayerPrefsX.SetFloatArray("cardamagebar", CarDamageBarArr);
                CarDamageLevel = CarDamageLevel + 1;
                cardamageleveltext.text = string.Empty + CarDamageLevel;
                CarDamageLevelArr[car] = CarDamageLevel;
                PlayerPrefsX.SetIntArray("cardamagelevel", CarDamageLevelArr);

                // The damage value falls by 0.1 per level, so 2.0 becomes 1.9.
                CarDamageArr[car] = CarDamageArr[car] - 0.1f;
                cardamagetext.text = " " + (CarDamageArr[car]) + " U ts";
                PlayerPrefsX.SetFloatArray("cardamage", CarDamageArr);

                PlayerPrefs.SetInt("_Earning", currentearning - updatereqamount);
                Coinstext.text = string.Empty + (currentearning - updatereqamount);

                CarDamagePriceLevel = CarDamagePriceLevel + 500;
                cardamagepriceleveltext.text = string.Empty + CarDamagePriceLevel;
                CarDamageLevelPriceArr[car] = CarDamageLevelPriceArr[car] + 500;
                PlayerPrefsX.SetIntArray("cardamagelevelprice", CarDamageLevelPriceArr);

                

                PlayerPrefs.Save();

                UpdateAnim.transform.localPosition = new Vector3(393f, -231f, 0);
                PlayUpdateAnim1();

            }
            else
            {
                flagbuttonclick = false;
                watchvideo.SetActive(true);
                watchvideo.GetComponent<Animator>().SetTrigger("popupclose");
                BlackBackground.SetActive(true);
                Invoke("SetFlagButtonClick", 3.5f);
            }

        }

    }

    /// <summary>
    /// Resets all four buttons to their resting 0.85 scale, whichever one was pressed.
    /// </summary>
    public void ButtonUp()
    {
        speedbutton.transform.localScale = new Vector3(0.85f, 0.85f, speedbutton.transform.localScale.z);
        damagebutton.transform.localScale = new Vector3(0.85f, 0.85f, damagebutton.transform.localScale.z);
        brakebutton.transform.localScale = new Vector3(0.85f, 0.85f, brakebutton.transform.localScale.z);
        handlebutton.transform.localScale = new Vector3(0.85f, 0.85f, handlebutton.transform.localScale.z);
    }

    /// <summary>
    /// Starts a chain of Invoke calls that shows anim1, anim2 and anim3 for 0.15 s each and then
    /// hides the last, about 0.45 s in all. A purchase made during the chain starts a second chain
    /// alongside it.
    /// </summary>
    void PlayUpdateAnim1()
    {
        anim1.SetActive(true);
        Invoke("PlayUpdateAnim2", 0.15f);
    }

    void PlayUpdateAnim2()
    {
        anim1.SetActive(false);
        anim2.SetActive(true);
        Invoke("PlayUpdateAnim3", 0.15f);
    }

    void PlayUpdateAnim3()
    {
        anim2.SetActive(false);
        anim3.SetActive(true);
        Invoke("StopAnim", 0.15f);
    }

    void StopAnim()
    {
        anim3.SetActive(false);
    }

    /// <summary>
    /// Target of the delayed Invoke in the popup branches. It reopens the upgrade handlers to
    /// presses.
    /// </summary>
    void SetFlagButtonClick()
    {
        flagbuttonclick = true;
    }
}
