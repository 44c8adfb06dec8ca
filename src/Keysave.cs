/*
 * Holds the string keys under which the game saves progress, currency, popup counters and shop
 * data through ES2 calls in other scripts. Each constant's value is the same as its name, so a
 * saved entry can be matched to its field by text alone. If a value is renamed, loads look under
 * the new string, and data saved earlier under the old string is no longer read.
 */
using UnityEngine;

public class Keysave
{
    public const string KeyGold = "KeyGold";
    public const string KeySpinNum = "KeySpinNum";
    public const string KeyRate = "KeyRate";
    public const string KeyRateStep = "KeyRateStep";
    public const string KeyPurchase = "KeyPurchase";
    public const string KeyGameAds = "KeyGameAds";
    public const string TutorialStep = "TutorialStep";

    public const string KeyExp = "KeyExp";
    public const string KeyAvariableExp = "KeyAvariableExp";
    public const string KeyCustomerLv = "KeyCustomerLv";
    public const string KeyLevelPlay = "KeyLevelPlay";
    public const string KeyScreenPlay = "KeyScreenPlay";
    public const string KeyShopLevel = "KeyShopLevel";

    public const string KeyLevelUnlock = "KeyLevelUnlock";
    /// <summary>
    /// Stored as a list of ints: StartControl seeds six zero slots, and PopupFarmer adds juice to
    /// one randomly chosen slot.
    /// </summary>
    public const string KeyListFruit = "KeyListFruit";

    public const string KeyAddedFruit = "KeyAddedFruit";
    public const string KeyLastPlay = "KeyLastPlay";
    public const string KeyLastMachineTime = "KeyLastMachineTime";

    public const string KeyAvariableCash = "KeyAvariableCash";
    public const string KeyAvariableJcoin = "KeyAvariableJcoin";
    public const string KeyAuto = "KeyAuto";

    public const string KeyPets = "KeyPets";
    public const string KeyCars = "KeyCars";
    public const string KeyPetUnlock = "KeyPetUnlock";
    public const string KeyCarUnlock = "KeyCarUnlock";

    /// <summary>
    /// Read as a list in parallel with KeyCustomerLv; the same index refers to the same customer in
    /// both.
    /// </summary>
    public const string KeyCustomerValue = "KeyCustomerValue";
    public const string KeyMachineLv = "KeyMachineLv";

    /// <summary>
    /// PopupIapControl seeds all four popup counters to 0 on first run, KeyLoseTime included.
    /// </summary>
    public const string KeyPopupNum = "KeyPopupNum";
    public const string KeyPopupTime = "KeyPopupTime";
    public const string KeyPurchaseTime = "KeyPurchaseTime";
    public const string KeyLoseTime = "KeyLoseTime";

    /// <summary>
    /// Read as an int: 0 makes PopupFarmer skip its rewards and makes SwichCharacter show the first
    /// sprite.
    /// </summary>
    public const string KeyFarmer = "KeyFarmer";
    public const string KeyPopUpBooster = "KeyPopUpBooster";
    public const string KeyPopUpJuice = "KeyPopUpJuice";
    public const string KeyArchivement = "KeyArchivement";
}
