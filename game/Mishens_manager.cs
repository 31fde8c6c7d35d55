/*
 * Decides at start whether this mission is playable by comparing the saved unlocked-level count
 * with pCurrentMission. If it is, only the first child is shown; otherwise every child is hidden.
 * The up to five mission pickups are then switched off, with unassigned ones skipped.
 */
using System;
using UnityEngine;

[Serializable]
public class Mishens_manager : MonoBehaviour
{
    public int pCurrentMission;
    public GameObject PickUp4Mission_01;
    public GameObject PickUp4Mission_02;
    public GameObject PickUp4Mission_03;
    public GameObject PickUp4Mission_04;
    public GameObject PickUp4Mission_05;

    public virtual void ActivePickUpMission(bool pSwitch)
    {
        if (PickUp4Mission_01)
            PickUp4Mission_01.SetActive(pSwitch);
        if (PickUp4Mission_02)
            PickUp4Mission_02.SetActive(pSwitch);
        if (PickUp4Mission_03)
            PickUp4Mission_03.SetActive(pSwitch);
        if (PickUp4Mission_04)
            PickUp4Mission_04.SetActive(pSwitch);
        if (PickUp4Mission_05)
            PickUp4Mission_05.SetActive(pSwitch);
    }

    public virtual void Start()
    {
        SetActiveLevel();
        // Runs after SetActiveLevel, so pickups start hidden whichever branch was taken.
        ActivePickUpMission(false);
    }

    public virtual void StandBy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Sent to each child and its descendants before toggling; children with no receiver
            // are tolerated.
            transform.GetChild(i).gameObject.BroadcastMessage("RemoveZombAdv", SendMessageOptions.DontRequireReceiver);
            if (i == 0)
                transform.GetChild(i).gameObject.SetActive(true);
            else
                transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public virtual void Check_Hide()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }

    public virtual void SetActiveLevel()
    {
        // With EnabledLevels 3 the left side is 2, so missions 0 to 2 are playable; a missing key
        // reads 0, which hides even mission 0.
        if (PlayerPrefs.GetInt("EnabledLevels") - 1 >= pCurrentMission)
            StandBy();
        else
            Check_Hide();
    }

    public Mishens_manager()
    {
    }
}
