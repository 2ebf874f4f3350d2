/*
 * Tracks an actor's current job and plays the motion that goes with it. InitWorker or InitFighter
 * stores the target and marks the actor busy but not yet started. StartWork or StartFight then
 * sets the started flag and plays the matching action. A fight checks its monster reference every
 * half second and ends itself once that reference is null, while a work job ends through a call to
 * EndWork. Both endings clear the state fields, stop the body bob loop and send the actor back to
 * idle movement after an optional delay.
 */
using UnityEngine;
using System.Collections;

public class ActorWorker : MonoBehaviour
{
    /// <summary>
    /// IsWorker matches four of these values and IsFighter matches only Fight_Monster, so NULL
    /// counts as neither.
    /// </summary>
    public enum WorkingType
    {
        NULL,
        Clear_Stone,
        Clear_Tree,
        Work_In_Building,
        Build_Building,
        Fight_Monster,
    }

    public Transform tranSelf;
    /// <summary>
    /// The bob loop moves this child, and starting or stopping the loop puts it back to zero
    /// position, zero rotation and unit scale.
    /// </summary>
    public Transform tranChild;

    [Header("MoveUpDown")]
    public bool canUpDown = true;
    /// <summary>
    /// Upper bound of the Mathf.PingPong swing on local y. For example, 0.1 makes the body rise and
    /// fall once every 0.2 seconds of game time.
    /// </summary>
    public float height = 0.1f;

    [Header("Setting")]
    public float additionalTime;

    [Header("Rotation")]
    public bool canRotation;
    public Transform tranRoation;
    /// <summary>
    /// Peak z angle in degrees. The swing runs from 0 to this value and back over 2 seconds.
    /// </summary>
    public float rotation;

    [Header("State")]
    public WorkingType workingType;
    /// <summary>
    /// isWorking is set by the Init methods and startWorking by the Start methods, and both are
    /// cleared by the End methods.
    /// </summary>
    public bool isWorking;
    public bool startWorking;
    /// <summary>
    /// Stamps in the YYMMDDHHMMSS long form that MonkeyTimer reads; GetPercent_WorkTime measures
    /// progress between them.
    /// </summary>
    public long startWorkingTime;
    public long endWorkingTime;

    //=====================================================

    //For Worker
    private ActorObject actorObject;
    private FloorBox floorBox;

    //For idle fighter
    private ActorObject monster;

    /// <summary>
    /// Kept so the exact coroutine can be stopped later, and null means none is running.
    /// </summary>
    private IEnumerator ienumFighting;
    private IEnumerator ienumBodyAnim;

    //================================================

    public void InitWorker(FloorBox _floorBox, WorkingType _workingType)
    {
        // This only prepares the job, so StartWork must follow before any animation plays.
        floorBox = _floorBox;

        workingType = _workingType;
        isWorking = true;
        startWorking = false;
    }

    public void StartWork()
    {
        startWorking = true;

        // PlayWorkingAnim reads floorBox, so InitWorker has to run first.
        PlayWorkingAnim();
    }

    public void EndWork(float _delay = 0.0f)
    {
        workingType = WorkingType.NULL;
        isWorking = false;
        startWorking = false;

        StopBodyAnim();
        // Removes this actor's job record by ID before idle movement resumes.
        StaticHelper.ClearActorJob(GetActorID());
        GetActor().GetMover().StartIdleDelayMoveAgain(_delay);

        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
    }

    //================================================

    public void InitFighter(ActorObject _monster, WorkingType _workingType)
    {
        monster = _monster;

        workingType = _workingType;
        isWorking = true;
        startWorking = false;
    }

    public void StartFight()
    {
        Vector3 vSelfPos = GetActor().GetActorTransform().position;
        Vector3 vMonsterPos = monster.GetActorTransform().position;
        // Turns toward the monster by flipping when the monster is higher or further right.
        GetActor().GetMover().FlipY((vMonsterPos.y > vSelfPos.y));
        GetActor().GetMover().Flip((vMonsterPos.x > vSelfPos.x));

        startWorking = true;

        if (monster)
        {
            monster.GetWar().StartBattle(GetActor());
        }

        GetActor().PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);

        // Stops any earlier watcher so two loops never end the same fight.
        ClearFighting();
        ienumFighting = IEnumFighting();
        StartCoroutine(ienumFighting);

        PlayBodyAnim();
    }

    public void ClearFighting()
    {
        if (ienumFighting != null)
        {
            StopCoroutine(ienumFighting);
            ienumFighting = null;
        }
    }

    private IEnumerator IEnumFighting()
    {
        // Unity's overloaded equality also treats a destroyed monster object as null, and that
        // ends the loop.
        while (monster != null)
        {
            yield return new WaitForSeconds(0.5f);
        }

        GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
        // EndFight stops this coroutine through ClearFighting, so it has to be the last step.
        EndFight();
    }

    public void EndFight(float _delay = 0.0f)
    {
        ClearFighting();
        StopBodyAnim();

        workingType = WorkingType.NULL;
        isWorking = false;
        startWorking = false;

        // Records -1 as this actor's fight coin value and then saves the profile locally.
        StaticHelper.SetFightMonsterCoin(GetActorID(), -1);

        StaticHelper.SaveUserProfile_Locally(true);

        GetActor().GetMover().StartIdleDelayMoveAgain(_delay);

        MainGame2DUI.Instance().UpdateActorInforBox_People(false);
    }

    //================================================

    public void PlayBodyAnim()
    {
        // Stopping first keeps only one bob loop running.
        StopBodyAnim();

        tranChild.localPosition = Vector3.zero;
        tranChild.localEulerAngles = Vector3.zero;
        tranChild.localScale = Vector3.one;

        ienumBodyAnim = IEnumBodyAnim();
        StartCoroutine(ienumBodyAnim);
    }

    public void StopBodyAnim()
    {
        if (ienumBodyAnim != null)
        {
            StopCoroutine(ienumBodyAnim);
            ienumBodyAnim = null;
        }

        tranChild.localPosition = Vector3.zero;
        tranChild.localEulerAngles = Vector3.zero;
        tranChild.localScale = Vector3.one;

        if (tranRoation)
        {
            tranRoation.localEulerAngles = Vector3.zero;
        }
    }

    private IEnumerator IEnumBodyAnim()
    {
        while (true)
        {
            if (canUpDown)
            {
                tranChild.localPosition = new Vector3(0.0f
                    , Mathf.PingPong(Time.time + additionalTime, height)
                    , 0.0f);
            }

            if (canRotation)
            {
                tranRoation.localEulerAngles = new Vector3(0.0f
                    , 0.0f
                    , rotation * Mathf.PingPong(Time.time + additionalTime, 1.0f));
            }

            // Values are set only at this interval, so the motion moves in steps instead of every
            // frame.
            yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
        }
    }

    //================================================

    public void PlayWorkingAnim()
    {
        // The action depends on the floor box's building work type, not on workingType.
        switch (GetFloorBox().GetBuildingWorkType())
        {
            case FloorBox.BuildingWorkType.BUILD:
                {
                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.BUILD_BUILDING);
                    break;
                }
            case FloorBox.BuildingWorkType.FARM:
                {
                    // Faces the actor opposite to the floor box's flip state.
                    GetActor().SetFlipY(true);
                    GetActor().SetFlip(!GetFloorBox().IsFliped());

                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.FEED_THE_CHICKEN);
                    break;
                }
            case FloorBox.BuildingWorkType.Clear_Tree:
                {
                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.CUT_TREE);
                    break;
                }
            case FloorBox.BuildingWorkType.Clear_Stone:
                {
                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.HIT_SONE);
                    break;
                }
            case FloorBox.BuildingWorkType.FOOD:
                {
                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.WORK_IN_FIELD);
                    break;
                }
            case FloorBox.BuildingWorkType.MONSTER:
                {
                    GetActor().SetFlipY(true);
                    GetActor().SetFlip(!GetFloorBox().IsFliped());

                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD);
                    // Among these cases, only MONSTER also starts the body bob.
                    PlayBodyAnim();
                    break;
                }
            case FloorBox.BuildingWorkType.IDLE:
            default:
                {
                    GetActor().PlayAction(ActorSpriteAnimation.ActionType.IDLE);
                    break;
                }
        }
    }

    //======================================================

    public void StopALLCoroutines()
    {
        StopAllCoroutines();
    }

    //======================================================

    public bool HadWork()
    {
        return isWorking;
    }

    public bool IsStartWorking()
    {
        return startWorking;
    }

    public bool IsWorker()
    {
        return (workingType == WorkingType.Work_In_Building
            || workingType == WorkingType.Clear_Tree
            || workingType == WorkingType.Clear_Stone
            || workingType == WorkingType.Build_Building);
    }

    public bool IsFighter()
    {
        return (workingType == WorkingType.Fight_Monster);
    }

    public WorkingType GetWorkingType()
    {
        return workingType;
    }

    public int GetActorID()
    {
        return GetActor().GetID();
    }

    public ActorObject GetActor()
    {
        if (actorObject == null)
        {
            // Looked up on the first call and cached for later calls.
            actorObject = transform.GetComponent<ActorObject>();
        }

        return actorObject;
    }

    public FloorBox GetFloorBox()
    {
        return floorBox;
    }

    public ActorObject GetMonster()
    {
        return monster;
    }

    //=======================================================

    public float GetPercent_WorkTime()
    {
        // Returns 0 when neither flag is set.
        if (HadWork() || startWorking)
        {
            long iTimeNow = MonkeyTimer.GetTimeYMDHMSLong();

            // Seconds left until the end stamp over the seconds of the whole job. Example: a
            // 100-second job with 50 seconds left gives 50 / 100, so the result is 0.5.
            float fDivisor = 1.0f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkingTime, iTimeNow);
            float fDenominator = 1.0f * MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(endWorkingTime, startWorkingTime);
            float fPercent = 0.0f;

            // A job whose start and end stamps are equal gives a zero divisor and returns 0.
            if (fDenominator != 0)
            {
                // Gives the fraction that has passed. For example, 30 seconds left of 100 gives 1
                // - 0.3 = 0.7.
                fPercent = 1.0f - (fDivisor / fDenominator);
            }


            return fPercent;
        }

        return 0.0f;
    }
}
