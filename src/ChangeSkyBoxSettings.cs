/*
 * On stored levels 1, 4 and 8 (seen as 2, 5 and 9 after the increment), turns on the rain and the
 * selected truck's front light and swaps the skybox material.
 */
using UnityEngine;

public class ChangeSkyBoxSettings : MonoBehaviour
{
    public Material mat;
    public GameObject Rain;
    public GameObject[] Frontlights;
    void Start()
    {
        int car = PlayerPrefs.GetInt("Selected_Truck");
        int level = PlayerPrefs.GetInt("Selected_Level");
        level++;
        if (level == 2 || level == 5 || level == 9)
        {
            Rain.SetActive(true);
            Frontlights[car].SetActive(true);
            Invoke("changeskybox", 0f);
        }
    }

    void changeskybox()
    {
        RenderSettings.skybox = mat;
    }

    void Update()
    {
        
    }
}
