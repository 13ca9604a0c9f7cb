/*
 * RepairCar sets the static repairing flag on EVP.VehicleDamage.
 */
using UnityEngine;

public class CarRepairScript : MonoBehaviour
{
    void Start()
    {

    }


    void Update()
    {

    }

    public void RepairCar()
    {
        EVP.VehicleDamage.m_repairing = true;
    }
}
