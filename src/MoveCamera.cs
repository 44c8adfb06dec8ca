/*
 * Moves the camera up and down between floor anchors in levelTranform with DOTween and tracks the
 * current floor index. EasyTouch swipe ends step the camera floor by floor, and other scripts jump
 * it straight to a floor. Floor 0 shows the shop UI tween and deeper floors the factory one.
 * Except in Start and when moving up onto floor 0, the target sits 3 units above the anchor (4.5
 * for menu jumps).
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class MoveCamera : MonoBehaviour {
    public static MoveCamera _instance;
    /// <summary>
    /// Anchors ordered by floor; CurrentFloor is an index into this list.
    /// </summary>
    public List<Transform> levelTranform;

    public DOTweenAnimation FactoruUi;

    public DOTweenAnimation ShopUi;

    Vector3 CurrentPos;
       

    public int CurrentFloor;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // The first move goes to the anchor itself, with no extra height.
        Vector3 movePos = levelTranform[CurrentFloor].position;
        transform.DOMoveY(movePos.y, 0.5f);

        CurrentPos = ShopUi.transform.position;

        FactoruUi.gameObject.SetActive(true);
        ShopUi.gameObject.SetActive(true);
        ShopUi.DOPlay();
    }

    void Update()
    {
        
    }

    #region Event responsed when the gesture is started unsubscriber function

    void OnEnable()
    {
        // Handlers are removed again in OnDisable and OnDestroy, so EasyTouch's static events do
        // not keep calling a disabled or destroyed object.
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    #endregion

    private void On_SwipeStart(Gesture gesture)
    {
        
    }

    private void On_Swipe(Gesture gesture)
    {
        Vector3 position = gesture.GetTouchToWorldPoint(5);
    }

    private void On_SwipeEnd(Gesture gesture)
    {
        // Get Angle
        float angle = gesture.GetSwipeOrDragAngle();

        // A downward swipe moves the camera up a floor, and an upward swipe moves it down.
        if (gesture.swipe == EasyTouch.SwipeDirection.Down)
        {
           CameraUp();
        }
        else if (gesture.swipe == EasyTouch.SwipeDirection.Up)
        {
            CameraDown();
        }

        //UI
        if (CurrentFloor == 0)
        {
            // Floor 0 shows the shop UI; floors 1 and 2 show the factory UI. Other floors leave
            // both as they are.
            FactoruUi.DORewind();
            ShopUi.DOPlay();

        }
        else if(CurrentFloor == 1 || CurrentFloor == 2)
        {
            FactoruUi.DOPlay();
            ShopUi.DORewind();
        }

    }

    public void CameraDown()
    {
        if (CurrentFloor < levelTranform.Count - 1)
        {

            // With five anchors, repeated calls go 0 → 1 → 3 → 4 and then stop.
            if (CurrentFloor == 0 || CurrentFloor == levelTranform.Count - 2)
            {
                CameraMove(+1);
            }
            else
            {
                CameraMove(+2);
            }
        }
    }

    public void CameraUp()
    {
        if (CurrentFloor >= 1)
        {
            // With five anchors, repeated calls go 4 → 2 → 0, or 3 → 1 → 0.
            if (CurrentFloor == 1)
            {
                CameraMove(-1);
            }
            else
            {
                CameraMove(-2);
            }
        }
    }

    public void CameraMove(int MoveStep)
    {
        // There is no bounds check here; CameraUp and CameraDown check the range before calling.
        CurrentFloor += MoveStep;
        Vector3 movePos = levelTranform[CurrentFloor].position;

        // Only a move up onto floor 0 lands on the anchor itself; every other move adds 3 units.
        if(CurrentFloor==0 && MoveStep < 0)
        {
        }
        else
        {
            movePos.y += 3f;
        }

        transform.DOMoveY(movePos.y, 1f).SetEase(Ease.OutQuad);
    }

    public void CameraMoveTop()
    {

        FactoruUi.DORewind();
        ShopUi.DOPlay();

        // The floor is fixed at 0, so the offset branch below adds nothing.
        CurrentFloor = 0;

        Vector3 movePos = levelTranform[CurrentFloor].position;

        if (CurrentFloor == 0 )
        {
        }
        else
        {
            movePos.y += 3f;
        }

        transform.DOMoveY(movePos.y, 1f).SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// Jumps straight to a floor with an OutBack ease that overshoots slightly, and switches to the
    /// factory UI. LevelControler.UpLv and LevelUnlock pass a machine index plus 2.
    /// </summary>
    public void CameraMoveToNew(int LvMove)
    {
        FactoruUi.DOPlay();
        ShopUi.DORewind();

        CurrentFloor = LvMove;

        Vector3 movePos = levelTranform[CurrentFloor].position;

        if (CurrentFloor == 0)
        {
        }
        else
        {
            movePos.y += 3f;
        }

        transform.DOMoveY(movePos.y, 1f).SetEase(Ease.OutBack);

    }

    /// <summary>
    /// Same as CameraMoveToNew, but uses a 4.5-unit offset for floors other than 0.
    /// </summary>
    public void CameraMoveMenuClick(int LvMove)
    {
        FactoruUi.DOPlay();
        ShopUi.DORewind();

        CurrentFloor = LvMove;

        Vector3 movePos = levelTranform[CurrentFloor].position;

        if (CurrentFloor == 0)
        {
        }
        else
        {
            movePos.y += 4.5f;
        }

        transform.DOMoveY(movePos.y, 1f).SetEase(Ease.OutBack);

    }












}
