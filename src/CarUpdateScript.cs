/*
 * Shows and sells engine upgrades for the car picked in MainMenuScript.activecar. Car indexes 0 to
 * 3 map to the PlayerPrefs keys ending car1 to car4. Start reads the stored engine level and bar
 * offset and draws them. CarEngineUpdate charges 500 from the shared _Earning balance, raises the
 * level by 500 and grows the bar offset by 0.1. Both methods stop at the 2500 cap, where the label
 * shows a fixed caption instead of the level. The engineupdatereqamount field carries the level
 * read in Start into CarEngineUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUpdateScript : MonoBehaviour
{
    public Text enginetext, moneytext;
    public Image enginebarimage;
    /// <summary>
    /// Stored engine level of the active car, in steps of 500. It is compared against maxamount to
    /// decide whether more upgrades are sold.
    /// </summary>
    private int engineupdatereqamount;
    public AudioSource enginesound;
    /// <summary>
    /// Level cap. Starting from 0, five purchases of 500 reach it (0, 500, 1000, 1500, 2000, 2500),
    /// and after that no more money is taken.
    /// </summary>
    int maxamount = 2500;
    public GameObject arrow;
    
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefsX.GetBool("Paid"))
        {
        }

        // An index outside 0 to 3 matches no branch, so the level stays 0 and the bar and label
        // keep their scene values.
        int car = MainMenuScript.activecar;
        print(car);
        if (car == 0)
        {
            engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar1");
            enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar1");
            // The bar's width is its scene scale plus the stored offset. Each purchase stores
            // another 0.1, so after three purchases a bar that starts at 0.5 shows 0.8.
            float barOffset = PlayerPrefs.GetFloat("_car1bar");
            enginebarimage.transform.localScale = new Vector3(enginebarimage.transform.localScale.x + barOffset, enginebarimage.transform.localScale.y,
                enginebarimage.transform.localScale.z);
        }
        else if (car == 1)
        {
            engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar2");
            enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar2");
            float barOffset = PlayerPrefs.GetFloat("_car2bar");
            enginebarimage.transform.localScale = new Vector3(enginebarimage.transform.localScale.x + barOffset, enginebarimage.transform.localScale.y,
                enginebarimage.transform.localScale.z);
        }
        else if (car == 2)
        {
            engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar3");
            enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar3");
            float barOffset = PlayerPrefs.GetFloat("_car3bar");
            enginebarimage.transform.localScale = new Vector3(enginebarimage.transform.localScale.x + barOffset, enginebarimage.transform.localScale.y,
    enginebarimage.transform.localScale.z);
        }
        else if (car == 3)
        {
            engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar4");
            enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar4");
            float barOffset = PlayerPrefs.GetFloat("_car4bar");
            enginebarimage.transform.localScale = new Vector3(enginebarimage.transform.localScale.x + barOffset, enginebarimage.transform.localScale.y,
    enginebarimage.transform.localScale.z);
        }
       
        // This runs after the branch so that it replaces the level number with the capped caption.
        // It also moves the label to a fixed local position to fit the caption.
        if (engineupdatereqamount >= maxamount)
        {
            enginetext.text = "Full updated";
            enginetext.transform.localPosition = new Vector3(80.1f, -7.4f, 18.4f);


        }




    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CarEngineUpdate()
    {
        int car = MainMenuScript.activecar;
        print(car);
        // Per-vehicle unlock flag, keyed by the car index. When it is false the level is not
        // reloaded and keeps whatever Start read. The purchase branch below is also skipped,
        // because it requires the flag too.
        bool flag = PlayerPrefsX.GetBool("_VehicleLock" + MainMenuScript.activecar);
        if (flag)
        {
            if (car == 0)
            {
                engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar1");
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar1");
                arrow.SetActive(false);
            }
            else if (car == 1)
            {
                engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar2");
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar2");
                arrow.SetActive(false);
            }
            else if (car == 2)
            {
                engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar3");
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar3");
                arrow.SetActive(false);
            }
            else if (car == 3)
            {
                engineupdatereqamount = PlayerPrefs.GetInt("_Enginelevelcar4");
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar4");
                arrow.SetActive(false);
            }
        }

        int currentearning = PlayerPrefs.GetInt("_Earning");
        // The cap check comes before the money check, so a capped car costs nothing even when
        // earnings are enough.
        if (engineupdatereqamount >= maxamount)
        {
            enginetext.text = "Full updated";
            enginetext.transform.localPosition = new Vector3(80.1f, -7.4f, 18.4f);

        }
        else if (currentearning >= 500 && flag)
        {
            if (car == 0)
            {
                // The new level is computed from the cached field and the field itself is not
                // advanced. The cap test on the next press therefore depends on the reload at the
                // top of this method.
                PlayerPrefs.SetInt("_Enginelevelcar1", engineupdatereqamount + 500);
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar1");
                PlayerPrefs.SetInt("_Earning", currentearning - 500);
                moneytext.text = " " + PlayerPrefs.GetInt("_Earning");
                float barOffset = PlayerPrefs.GetFloat("_car1bar");
                PlayerPrefs.SetFloat("_car1bar", barOffset + 0.1f);
                enginesound.Play();
                arrow.SetActive(false);
                // Save writes the level, earnings and bar offset to disk together.
                PlayerPrefs.Save();
            }
            else if (car == 1)
            {
                PlayerPrefs.SetInt("_Enginelevelcar2", engineupdatereqamount + 500);
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar2");
                PlayerPrefs.SetInt("_Earning", currentearning - 500);
                moneytext.text = " " + PlayerPrefs.GetInt("_Earning");
                float barOffset = PlayerPrefs.GetFloat("_car2bar");
                PlayerPrefs.SetFloat("_car2bar", barOffset + 0.1f);
                enginesound.Play();
                arrow.SetActive(false);
                PlayerPrefs.Save();
            }
            else if (car == 2)
            {
                PlayerPrefs.SetInt("_Enginelevelcar3", engineupdatereqamount + 500);
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar3");
                PlayerPrefs.SetInt("_Earning", currentearning - 500);
                moneytext.text = " " + PlayerPrefs.GetInt("_Earning");
                float barOffset = PlayerPrefs.GetFloat("_car3bar");
                PlayerPrefs.SetFloat("_car3bar", barOffset + 0.1f);
                enginesound.Play();
                arrow.SetActive(false);
                PlayerPrefs.Save();
            }
            else if (car == 3)
            {
                PlayerPrefs.SetInt("_Enginelevelcar4", engineupdatereqamount + 500);
                enginetext.text = " " + PlayerPrefs.GetInt("_Enginelevelcar4");
                PlayerPrefs.SetInt("_Earning", currentearning - 500);
                moneytext.text = " " + PlayerPrefs.GetInt("_Earning");
                float barOffset = PlayerPrefs.GetFloat("_car4bar");
                PlayerPrefs.SetFloat("_car4bar", barOffset + 0.1f);
                enginesound.Play();
                PlayerPrefs.Save();
                arrow.SetActive(false);
            }

            // The on-screen bar grows by the same 0.1 as the stored offset but stops once its
            // scale reaches 1. The stored offset is raised regardless of the scale.
            if (enginebarimage.transform.localScale.x < 1f)
                enginebarimage.transform.localScale = new Vector3(enginebarimage.transform.localScale.x + 0.1f, enginebarimage.transform.localScale.y,
                enginebarimage.transform.localScale.z);
        }

    }
}
