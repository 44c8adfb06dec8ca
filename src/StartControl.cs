/*
 * Seeds first-run save data. Awake writes defaults when KeyShopLevel is missing, including empty
 * machine, fruit and customer lists. Start fills those lists when the saved added-fruit list is
 * empty. It creates one entry per machine from LevelControler, with only the first machine at
 * level 1. It also creates six fruit slots at 0 and twenty customers, the first two at level and
 * value 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StartControl : MonoBehaviour
{
    public static StartControl _instance;
    List<int> Flist = new List<int>();
    List<int> fAdded = new List<int>();
    List<float> MachineTime = new List<float>();
    List<int> CustomerLv = new List<int>();
    List<int> CustomerValue = new List<int>();
    List<int> MachineLv = new List<int>();

    void Awake()
    {
        _instance = this;
        // KeyShopLevel serves as the marker that save data already exists.
        if (ES2.Exists(Keysave.KeyShopLevel))
        {
            Debug.Log("Saved !");
        }
        else
        {
            ES2.Save<int>(1, Keysave.KeyShopLevel);
            ES2.Save<int>(1, Keysave.KeyExp);
            ES2.Save<int>(1, Keysave.KeyLevelUnlock);
            ES2.Save<int>(1, Keysave.KeyLevelPlay);
            ES2.Save<int>(1, Keysave.KeyScreenPlay);
            ES2.Save<bool>(false, Keysave.KeyAuto);
            ES2.Save<int>(0, Keysave.KeyFarmer);
            ES2.Save<bool>(true, Keysave.KeyPopUpBooster);


            // These lists are still empty at this point; Start fills them.
            ES2.Save<int>(MachineLv, Keysave.KeyMachineLv);
            ES2.Save<int>(CustomerLv, Keysave.KeyCustomerLv);

            ES2.Save<int>(Flist, Keysave.KeyListFruit);
            ES2.Save<int>(fAdded, Keysave.KeyAddedFruit);
            ES2.Save<DateTime>(DateTime.Now, Keysave.KeyLastPlay);
            ES2.Save<float>(MachineTime, Keysave.KeyLastMachineTime);

            ES2.Save<int>(0, Keysave.KeyAvariableCash);
            ES2.Save<int>(0, Keysave.KeyAvariableJcoin);
            ES2.Save<int>(0, Keysave.KeyAvariableExp);

            ES2.Save<int>(0, Keysave.KeyPets);
            ES2.Save<int>(0, Keysave.KeyCars);
            // Saved as a single int here; Start replaces it with a twenty-entry list on the same
            // run.
            ES2.Save<int>(0, Keysave.KeyCustomerValue);
        }
    }

    // Use this for initialization
    void Start()
    {
        fAdded = ES2.LoadList<int>(Keysave.KeyAddedFruit);
        // An empty list is the trigger, so this also runs if an earlier session saved the empty
        // lists but stopped before this step.
        if (fAdded.Count == 0)
        {
            for (int i = 0; i < LevelControler._instance.JuiceMachine.Count; i++)
            {
                // Built in LevelControler's machine order, so index i refers to the same machine
                // in every machine list.
                fAdded.Add(LevelControler._instance.JuiceMachine[i].AddFruit);
                MachineTime.Add(00);
                if (i == 0)
                {
                    MachineLv.Add(1);
                }
                else
                {
                    MachineLv.Add(0);
                }
            }
        Debug.Log("vaoooooo");
            ES2.Save<int>(MachineLv, Keysave.KeyMachineLv);
            ES2.Save<int>(fAdded, Keysave.KeyAddedFruit);
            ES2.Save<float>(MachineTime, Keysave.KeyLastMachineTime);

            // Six slots, matching the six juice indices RandomJuice can return.
            for (int i = 0; i < 6; i++)
            {
                Flist.Add(0);
            }

            // Customer levels and values are parallel lists; NotificationCustomer reads both at
            // the same position.
            for (int i = 0; i < 20; i++)
            {
                if (i == 0 || i == 1)
                {
                    CustomerLv.Add(1);
                    CustomerValue.Add(1);
                }
                else
                {
                    CustomerLv.Add(0);
                    CustomerValue.Add(0);
                }
            }
            ES2.Save<int>(CustomerLv, Keysave.KeyCustomerLv);
            ES2.Save<int>(CustomerValue, Keysave.KeyCustomerValue);

            ES2.Save<int>(Flist, Keysave.KeyListFruit);
        }
    }
}
